/*
 * A mutable sprite and text pair for a trainer's next unlock.
 */
using UnityEngine;

namespace Data.Person.Info
{
	public class TrainerNextUnlockInfo
	{
		public Sprite sprite { get; set; }
		public string text { get; set; }
	}
}

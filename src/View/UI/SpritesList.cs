/*
 * Wraps a sprite array; GUICollections.Placeholders fills one with named placeholder sprites.
 */
using UnityEngine;

namespace View.UI
{
	public class SpritesList
	{
		public Sprite[] array { get; set; }
	}
}

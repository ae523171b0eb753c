using UnityEngine;
using View.Actors.Helpers;

namespace View.Actors
{
	public class CharacterPortrait : MonoBehaviour
	{
		public CharacterBodyController bodyController { get { throw new System.NotImplementedException(); } }

		public void Show(Transform holder)
		{
			throw new System.NotImplementedException();
		}

		public void Hide()
		{
			throw new System.NotImplementedException();
		}
	}
}

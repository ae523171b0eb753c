using UnityEngine;
using View.Actors.Helpers;

namespace View.Actors
{
	public class CharacterPortrait : MonoBehaviour
	{
		public CharacterBodyController bodyController { get { return GetComponent<CharacterBodyController>(); } }

		public void Show(Transform holder)
		{
			transform.SetParent(holder, false);
			transform.localPosition = Vector3.zero;
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Hides the old portrait and shows the new one in the holder; either may be null.
		/// </summary>
		public static CharacterPortrait Swap(CharacterPortrait old, CharacterPortrait portrait, Transform holder)
		{
			if (old != null)
				old.Hide();
			if (portrait != null)
				portrait.Show(holder);
			return portrait;
		}
	}
}

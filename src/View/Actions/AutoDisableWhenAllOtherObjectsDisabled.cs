/*
 * Each LateUpdate, deactivates its own GameObject when none of the listed objects is active
 * itself. A null array skips the check, while an empty array deactivates it immediately.
 */
using System.Linq;
using UnityEngine;

namespace View.Actions
{
	[AddComponentMenu("Kingdom/View/Actions/Auto Disable When All Other Objects Disabled")]
	[DisallowMultipleComponent]
	public class AutoDisableWhenAllOtherObjectsDisabled : MonoBehaviour
	{
		public GameObject[]	otherObjects;
		
		private void LateUpdate()
		{
			if (otherObjects != null)
			{
				if (	!otherObjects.Any(x => x.activeSelf)
					&&	gameObject.activeSelf
				)
				{
					gameObject.SetActive(false);
				}
			}
		}
	}
}

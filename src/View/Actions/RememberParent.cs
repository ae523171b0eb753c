/*
 * Records the parent an object had at Awake so that ResetParent can attach it there again, keeping
 * its local position, rotation and scale.
 */
using UnityEngine;

namespace View.Actions
{
	public class RememberParent : MonoBehaviour
	{
		Transform originalParent;

		void Awake()
		{
			originalParent = transform.parent;
		}

		public void ResetParent()
		{
			transform.SetParent(originalParent, false);
		}
	}
}

/*
 * Places overhead UI above a character, either at the top of its first child collider's bounds or
 * at a height offset measured once in Awake. Position reads are live until allowUpdate is set
 * false, which freezes a snapshot.
 */
using UnityEngine;

using View.UI.OverheadUI;

namespace View.Actors.OverheadUI {

	[DisallowMultipleComponent]
	[AddComponentMenu("Kingdom/View/Actors/Overhead UI/Character Overhead World Position Provider")]
	public class CharacterOverheadWorldPositionProvider : MonoBehaviour, IWorldPositionProvider {

		public bool fixedOffset;

		bool IWorldPositionProvider.allowUpdate {
			get {
				return !updateDisabled;
			}
			set {
				// Acts only when the request changes the state. Example: while updating, setting
				// false passes the check, turns updates off and snapshots the current position.
				if (updateDisabled == value) {
					updateDisabled = !value;
					if (!value) {
						cachedPosition = CalculatePosition ();
					}
				}
			}
		}

		Vector3 IWorldPositionProvider.GetWorldPosition() {
			return (updateDisabled) ? cachedPosition : CalculatePosition();
		}


		bool IWorldPositionProvider.enabled {
			get => enabled;
			set => enabled = value;
		}

		private bool updateDisabled;
		
		private Vector3 cachedPosition;
		private Collider cachedCollider;
		private float fixedOffsetValue;

		/// <summary>
		/// The offset is measured only here, so turning fixedOffset on later leaves it at zero. It
		/// is the distance from the transform to the collider top, for example 1.8 for a top at y
		/// 2.3 with the transform at y 0.5.
		/// </summary>
		private void Awake() {
			cachedCollider = gameObject.GetComponentInChildren<Collider>();
			if (fixedOffset && cachedCollider != null) {
				fixedOffsetValue = (cachedCollider.bounds.max.y - transform.position.y);
			}
		}

		/// <summary>
		/// X and Z always come from the transform; only Y follows the collider or the fixed offset.
		/// </summary>
		private Vector3 CalculatePosition() {
			var position = transform.position;
			if (cachedCollider != null) {
				position.y = (!fixedOffset) ?
					cachedCollider.bounds.max.y : position.y + fixedOffsetValue;
			}
			return position;
		}

	}
}

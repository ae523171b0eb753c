/*
 * Shared actor types: pointer and drag event classes, NavigationPoint, and the IActor contract.
 * NavigationPoint holds a target pose with transition times, and its coroutine tweens or snaps a
 * GameObject to that pose through LeanTween. IActor exposes an actor's display mode, transforms,
 * obstacle, content object and default overhead position provider, which position providers such
 * as ActorPositionWorldPositionProvider read.
 */
using Data.Room;

using System.Collections;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.AI;

using View.UI.OverheadUI;

using View.Actors.Setup;

namespace View.Actors {

	public class ActorPointerDownEvent<IDType> : UnityEvent<IDType, PointerEventData> { };
	public class ActorPointerUpEvent<IDType> : UnityEvent<IDType, PointerEventData> { };
	public class ActorPointerClickEvent<IDType> : UnityEvent<IDType, PointerEventData> { };

	public class EquipmentActorDragEvent : UnityEvent<int, PointerEventData> { };

	public struct NavigationPoint {
		public Vector3		position;
		public Quaternion	rotation;
		public float		movementTransitionTime;
		public float		rotationTransitionTime;

		/// <summary>
		/// With this constructor both transition times are zero, so InterpolateTo snaps instantly.
		/// </summary>
		public NavigationPoint(Vector3 position, Quaternion rotation) {
			this.position = position;
			this.rotation = rotation;
			this.movementTransitionTime = 0f;
			this.rotationTransitionTime = 0f;
		}

		public NavigationPoint(Vector3 position, Quaternion rotation, float movementTransitionTime, float rotationTransitionTime) {
			this.position = position;
			this.rotation = rotation;
			this.movementTransitionTime = movementTransitionTime;
			this.rotationTransitionTime = rotationTransitionTime;
		}

		/// <summary>
		/// Override times replace the stored ones for this call only. A zero time snaps, and a
		/// positive time tweens only when the pose actually differs. When neither applies, as with
		/// a negative time, that channel is left alone. The coroutine finishes once every tween it
		/// started has stopped, or right away if none started; 0 marks "no tween".
		/// </summary>
		public IEnumerator InterpolateTo(GameObject go, float? movementTransitionTimeOverride = null, float? rotationTransitionTimeOverride = null) {

			var movementTransitionTime = (movementTransitionTimeOverride == null) ? this.movementTransitionTime : movementTransitionTimeOverride.Value;
			var rotationTransitionTime = (rotationTransitionTimeOverride == null) ? this.rotationTransitionTime : rotationTransitionTimeOverride.Value;

			var transform = go.transform;

			bool moveTransform = (position - transform.position).sqrMagnitude > Mathf.Epsilon;
			bool rotateTransform = Quaternion.Angle(rotation, transform.rotation) > Mathf.Epsilon;

			int movementTweenId = 0;
			if (moveTransform && movementTransitionTime > 0f) {
				movementTweenId = LeanTween.move(go, position, movementTransitionTime).id;
			} else if (movementTransitionTime == 0f) {
				transform.position = position;
			}


			int rotationTweenId = 0;
			if (rotateTransform && rotationTransitionTime > 0f) {
				// Copies the start and target into locals because a lambda inside a struct cannot
				// use this or its fields.
				var originalRotation = transform.rotation;
				var targetRotation = rotation;
				rotationTweenId = LeanTween.value (go, 0.0f, 1.0f, rotationTransitionTime).setOnUpdate((float x) =>
					transform.rotation = Quaternion.LerpUnclamped( originalRotation, targetRotation, x)).id;
			} else if(rotationTransitionTime == 0f) {
				transform.rotation = rotation;
			}

			if (movementTweenId != 0 || rotationTweenId != 0) {
				yield return new WaitUntil (() => (movementTweenId == 0 || !LeanTween.isTweening (movementTweenId))
					&& (rotationTweenId == 0 || !LeanTween.isTweening (rotationTweenId)));
			}
		}

	}



	/// <summary>
	/// The content members use UnityEngine.Object, since that is the Object in scope here.
	/// </summary>
	public interface IActor<IDType> {
		DisplayMode displayMode {
			get;
		}

		Transform root {
			get;
		}

		GameObject gameObject {
			get;
		}

		Vector3 position {
			get;
		}
		void Lock();
		void Unlock();

		NavigationAgent obstacle {
			get;
		}

		GameObject actionArea {
			get;
		}

		IWorldPositionProvider defaultWorldPositionProvider {
			get;
		}

		Object contentObject {
			get;
		}

		T GetContentObject<T>() where T : Object;
	}


}

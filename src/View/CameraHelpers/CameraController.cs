/*
 * Camera mover with a single instance: the last one to Awake becomes instance. AutoMoveTo tweens
 * the camera with LeanTween over autoMoveTime, and FocusCameraOnWorldPosition jumps at once. Both
 * cancel tweens already running on the camera, and both keep its height and rotation.
 */
using System;
using UnityEngine;

namespace View.CameraHelpers
{
	/// <summary>
	/// Moves the camera over the ground (y = 0) so that the point it looks at becomes the target.
	/// </summary>
	public class CameraController : MonoBehaviour
	{
		static CameraController _instance;

		[SerializeField]
		protected float autoMoveTime = 0.5f;

		public static CameraController instance { get { return _instance; } }

		void Awake()
		{
			_instance = this;
		}

		public void AutoMoveTo(float x, float z, Action<bool> onComplete)
		{
			// Cancelling an unfinished move means that move's onComplete never runs; the callback
			// is only ever called with true.
			LeanTween.cancel(gameObject);
			// The target position is computed once, from the camera's pose at the time of the
			// call.
			LeanTween.move(gameObject, PositionFocusing(x, z), autoMoveTime).setOnComplete(() => {
				if (onComplete != null)
					onComplete(true);
			});
		}

		public void AutoMoveTo(GameObject target, Action<bool> onComplete)
		{
			AutoMoveTo(target.transform.position.x, target.transform.position.z, onComplete);
		}

		public void FocusCameraOnWorldPosition(Vector3 worldPosition)
		{
			LeanTween.cancel(gameObject);
			transform.position = PositionFocusing(worldPosition.x, worldPosition.z);
		}

		Vector3 PositionFocusing(float x, float z)
		{
			Vector3 position = transform.position;
			Vector3 forward = transform.forward;
			// The view ray meets y = 0 at position + forward * t, with t = -y / forward.y. A
			// camera at (0,10,0) looking along (0,-0.707,0.707) focuses (0,0,10), so targeting
			// (3,0,3) gives (3,10,-7). A camera that is not looking down uses its own position as
			// the focus.
			Vector3 focus = forward.y < -1e-4f ? position + forward * (-position.y / forward.y) : position;
			return new Vector3(position.x + x - focus.x, position.y, position.z + z - focus.z);
		}
	}
}

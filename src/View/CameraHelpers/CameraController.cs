using System;
using UnityEngine;

namespace View.CameraHelpers
{
	public class CameraController : MonoBehaviour
	{
		public static CameraController instance { get { throw new System.NotImplementedException(); } }

		public void AutoMoveTo(float x, float z, Action<bool> onComplete)
		{
			throw new System.NotImplementedException();
		}

		public void AutoMoveTo(GameObject target, Action<bool> onComplete)
		{
			throw new System.NotImplementedException();
		}

		public void FocusCameraOnWorldPosition(Vector3 worldPosition)
		{
			throw new System.NotImplementedException();
		}
	}
}

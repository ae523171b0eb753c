using System;
using UnityEngine;
using UnityEngine.AI;

namespace View.Actors.NavigationHelpers
{
	public class NavigationController : MonoBehaviour
	{
		public enum LinkTraverseMode
		{
			AutoTraverse,
			ManualTraverse
		}

		public enum NavigationResult
		{
			Complete,
			Failed,
			Stuck
		}

		public event Action onNavigationUpdate;
		public event Action<NavigationResult> onNavigationComplete;

		public Func<int> onGetStoppedAvoidanceDelta { get; set; }
		public Vector3 velocity { get { throw new System.NotImplementedException(); } }

		public bool NavigateTo(Vector3 targetWorldPos, float speed, LinkTraverseMode linkTraverseMode, int priorityDelta, int areaMask)
		{
			throw new System.NotImplementedException();
		}

		public bool ChangeDestination(Vector3 worldPosition)
		{
			throw new System.NotImplementedException();
		}

		public void SetSpeed(float speed)
		{
			throw new System.NotImplementedException();
		}

		public void StopMovement()
		{
			throw new System.NotImplementedException();
		}

		public bool SamplePosition(Vector3 sourcePosition, float maxDistance, out NavMeshHit hit)
		{
			throw new System.NotImplementedException();
		}
	}
}

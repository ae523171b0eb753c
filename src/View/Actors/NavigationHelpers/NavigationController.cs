/*
 * Runs one NavMeshAgent navigation at a time. NavigateTo sets speed, area mask and destination and
 * enables the component, so Update polls the agent every frame. Update ends the run through
 * Finish, which stops the agent, disables the component and raises onNavigationComplete.
 * onNavigationUpdate fires each frame of a run, before the checks. ChangeDestination works only
 * while a run is active.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

namespace View.Actors.NavigationHelpers
{
	/// <summary>
	/// Drives the NavMeshAgent; the component is enabled only while a navigation runs, and it reports
	/// Complete on arrival, Failed when the agent is turned off, Stuck after stuckTime seconds without
	/// moving. Links are crossed like any path (the agent has none).
	/// </summary>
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

		[SerializeField]
		protected float stuckTime = 3.0f;

		NavMeshAgent agent;
		float notMovingTime;

		public Func<int> onGetStoppedAvoidanceDelta { get; set; }
		/// <summary>
		/// Zero when no NavMeshAgent was found.
		/// </summary>
		public Vector3 velocity { get { return agent != null ? agent.velocity : Vector3.zero; } }

		void Awake()
		{
			agent = GetComponent<NavMeshAgent>();
			enabled = false;
		}

		void Update()
		{
			if (onNavigationUpdate != null)
				onNavigationUpdate();
			if (!agent.isActiveAndEnabled)
				Finish(NavigationResult.Failed);
			else if (!agent.hasPath)
				Finish(NavigationResult.Complete);
			else
			{
				// Any speed above 0.001 (squared 1e-6) resets the counter. Otherwise deltaTime
				// adds up, so at 60 fps the default 3 s needs 180 still frames.
				notMovingTime = agent.velocity.sqrMagnitude > 1e-6f ? 0.0f : notMovingTime + Time.deltaTime;
				if (notMovingTime >= stuckTime)
					Finish(NavigationResult.Stuck);
			}
		}

		public bool NavigateTo(Vector3 targetWorldPos, float speed, LinkTraverseMode linkTraverseMode, int priorityDelta, int areaMask)
		{
			if (agent == null || !agent.isActiveAndEnabled)
				return false;
			agent.speed = speed;
			agent.areaMask = areaMask;
			agent.isStopped = false;
			// If this fails, the new speed and mask stay on the agent, but the component stays
			// disabled and no completion event follows.
			if (!agent.SetDestination(targetWorldPos))
				return false;
			// Reset before enabling so that a count left from an earlier run cannot end this one
			// as Stuck at once.
			notMovingTime = 0.0f;
			enabled = true;
			return true;
		}

		public bool ChangeDestination(Vector3 worldPosition)
		{
			// Returns false without touching the agent when no navigation is running.
			return enabled && agent.SetDestination(worldPosition);
		}

		public void SetSpeed(float speed)
		{
			agent.speed = speed;
		}

		public void StopMovement()
		{
			// ResetPath needs an active agent; the component is disabled in either case.
			if (agent.isActiveAndEnabled)
				agent.ResetPath();
			enabled = false;
		}

		public bool SamplePosition(Vector3 sourcePosition, float maxDistance, out NavMeshHit hit)
		{
			return NavMesh.SamplePosition(sourcePosition, out hit, maxDistance, agent.areaMask);
		}

		void Finish(NavigationResult result)
		{
			// Stopping before raising the event lets a handler start a new navigation from inside
			// it without that being undone.
			StopMovement();
			if (onNavigationComplete != null)
				onNavigationComplete(result);
		}
	}
}

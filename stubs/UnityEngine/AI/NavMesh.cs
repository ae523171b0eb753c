// Stand-in for Unity's UnityEngine.AI (NavMeshAgent, NavMeshObstacle, NavMesh): straight-line movement, no mesh (the host engine is not rebuilt here).
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		bool hasDestination;
		Vector3 target;
		public int areaMask { get; set; } = NavMesh.AllAreas;
		public float radius { get; set; } = 0.5f;
		public int avoidancePriority { get; set; } = 50;
		public float stoppingDistance { get; set; }
		public float speed { get; set; } = 3.5f;
		public bool updateRotation { get; set; } = true;
		public bool isStopped { get; set; }
		/// <summary>
		/// Always false here, unlike Unity, where it is true while a requested path is still being
		/// computed.
		/// </summary>
		public bool pathPending => false;
		public bool hasPath => hasDestination && isActiveAndEnabled;
		public Vector3 velocity { get; set; }
		public Vector3 destination { get => hasDestination ? target : transform.position; }
		public Vector3 steeringTarget => destination;

		public bool SetDestination(Vector3 target)
		{
			if (!isActiveAndEnabled) { Debug.LogError("SetDestination can only be called on an active agent."); return false; }
			this.target = target;
			hasDestination = true;
			return true;
		}
		public void ResetPath() { hasDestination = false; velocity = Vector3.zero; }
		internal override void EnabledChanged(bool value) { if (!value) ResetPath(); }

		// Run by the stand-in's frame loop in the Update phase: straight to the destination at speed.
		internal override void HostUpdate()
		{
			if (!hasDestination || isStopped) { velocity = Vector3.zero; return; }
			Vector3 from = transform.position;
			float step = speed * Time.deltaTime, left = Vector3.Distance(from, target) - stoppingDistance;
			// Full speed from the first frame, unlike Unity's agent, which ramps up by its
			// acceleration.
			Vector3 to = Vector3.MoveTowards(from, target, Mathf.Max(0f, Mathf.Min(step, left)));
			transform.position = to;
			velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
			Vector3 flat = new Vector3(to.x - from.x, 0, to.z - from.z);
			if (updateRotation && flat.sqrMagnitude > 1e-10f) transform.rotation = Quaternion.LookRotation(flat);
			if (Vector3.Distance(to, target) <= stoppingDistance + 1e-4f) hasDestination = false;
		}
	}

	public class NavMeshObstacle : Behaviour { }

	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;
		// There is no mesh: every point is on it.
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}
}

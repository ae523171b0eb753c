// Stand-in for Unity's UnityEngine.Animator: it keeps its parameters, and has no states or transitions (the host engine is not rebuilt here).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		readonly HashSet<int> triggers = new HashSet<int>();

		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}

		public void SetFloat(int id, float value) => floats[id] = value;
		public void SetInteger(int id, int value) => ints[id] = value;
		public int GetInteger(int id) => ints.TryGetValue(id, out int v) ? v : 0;
		public int GetInteger(string name) => GetInteger(StringToHash(name));
		public void SetTrigger(int id) => triggers.Add(id);
		public void ResetTrigger(int id) => triggers.Remove(id);
		public void Rebind() { floats.Clear(); ints.Clear(); bools.Clear(); triggers.Clear(); }
		/// <summary>
		/// Always false here, as there are no states; Unity returns true while the layer is in a
		/// transition.
		/// </summary>
		public bool IsInTransition(int layerIndex) => false;
	}
}

// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour (the host engine is not rebuilt here).
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started, enableSent;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		internal virtual bool enabledSelf => true;
		internal virtual void HostUpdate() { }

		public T GetComponent<T>() => owner.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
		public T GetComponentInParent<T>(bool includeInactive = false) => owner.GetComponentInParent<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		internal override bool enabledSelf => enabledValue;
		internal virtual void EnabledChanged(bool value) { }
		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				EnabledChanged(value);
				if (destroyed || dying) return;
				if (value) { if (owner.activeInHierarchy) UnityHost.Wake(this); }
				else UnityHost.Sleep(this);
			}
		}
		public bool isActiveAndEnabled => enabledValue && !destroyed && owner.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// A null routine gives null here, unlike Unity, which throws a NullReferenceException.
			if (routine == null) return null;
			if (!owner.activeInHierarchy || destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			UnityHost.coroutines.Add(c);
			c.Run();
			return c;
		}
	}
}

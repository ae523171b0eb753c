// Stand-in for Unity's UnityEngine.GameObject (the host engine is not rebuilt here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates a Unity scene object: each one registers itself in UnityHost.objects when built and
	/// keeps its Transform at components[0], component lookups skip destroyed entries, and
	/// activeInHierarchy walks up the parents, so Find and the child and parent searches follow it.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		Transform transformValue;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			transformValue = rect ? new RectTransform() : new Transform();
			transformValue.owner = this;
			components.Add(transformValue);
			UnityHost.objects.Add(this);
		}

		public Transform transform => transformValue;
		/// <summary>
		/// Any int is kept in this stub, unlike Unity, which refuses a layer outside 0 to 31 and
		/// logs an error.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => activeSelfValue && !destroyed && (transformValue.parentValue?.owner.activeInHierarchy ?? true);

		public void SetActive(bool value)
		{
			if (activeSelfValue == value || destroyed) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			UnityHost.ActiveChanged(this, was);
		}

		// A RectTransform is either made by the ctor (typeof(RectTransform) among the components) or replaces the
		// plain Transform here, keeping parent, sibling place, children and local values; the old Transform is dead.
		internal RectTransform MakeRect()
		{
			if (transformValue is RectTransform r) return r;
			Transform old = transformValue;
			r = new RectTransform { owner = this, parentValue = old.parentValue, children = old.children, lp = old.lp, lr = old.lr, ls = old.ls };
			if (old.parentValue != null) old.parentValue.children[old.parentValue.children.IndexOf(old)] = r;
			foreach (Transform c in r.children) c.parentValue = r;
			old.children = new List<Transform>();
			old.parentValue = null;
			old.destroyed = true;
			components[0] = r;
			transformValue = r;
			return r;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform)) return MakeRect();
			if (type == typeof(Transform)) return transformValue;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (activeInHierarchy) UnityHost.Wake(c);
			return c;
		}

		public T GetComponent<T>() => First(GetComponents<T>());
		static T First<T>(T[] all) => all.Length > 0 ? all[0] : default(T);
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) => First(GetComponentsInChildren<T>(includeInactive));
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform c in go.transform.children) Collect(c.owner, includeInactive, list);
		}
		public T GetComponentInParent<T>(bool includeInactive = false)
		{
			for (Transform t = transform; t != null; t = t.parentValue)
			{
				if (!includeInactive && !t.owner.activeInHierarchy) continue;
				T c = t.owner.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.TrimStart('/').Split('/', 2);
			foreach (GameObject go in UnityHost.objects)
			{
				if (!go.activeInHierarchy || go.name != parts[0]) continue;
				if (parts.Length == 1) return go;
				if (go.transform.parentValue != null) continue;
				Transform t = go.transform.Find(parts[1]);
				if (t != null && t.owner.activeInHierarchy) return t.owner;
			}
			return null;
		}
	}
}

// Stand-in for the Unity engine's frame loop and scene registry: UnityHost is the stand-in's own API, not a Unity type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class UnityHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Exceptions thrown by script callbacks; each is also logged (as Unity does) and the frame goes on.
		public static readonly List<Exception> exceptions = new List<Exception>();
		// The live GameObjects, and those without a parent, in creation order.
		public static IReadOnlyList<GameObject> all => objects.AsReadOnly();
		public static List<GameObject> roots => objects.FindAll(o => o.transform.parent == null);

		public static void RunFrame(float deltaTime)
		{
			Time.frameCount++;
			// deltaTime is taken as passed, with no cap, whereas Unity clamps it to
			// Time.maximumDeltaTime.
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			foreach (Component c in Live())
				if (!c.started && c.awoken && Runs(c))
				{
					c.started = true;
					if (Send(c, "Start") is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
				}
			foreach (Component c in Live())
				if (c.started && Runs(c)) { Send(c, "Update"); if (Runs(c)) c.HostUpdate(); }
			foreach (Coroutine co in coroutines.ToArray()) co.Tick();
			coroutines.RemoveAll(co => co.done);
			foreach (Component c in Live())
				if (c.started && Runs(c)) Send(c, "LateUpdate");
			global::LeanTween.Update(deltaTime);
			Input.EndFrame();
		}

		// Destroys every object and clears all static state of the stand-in; time goes back to 0.
		public static void Reset()
		{
			foreach (GameObject go in roots) DestroyGameObject(go);
			objects.Clear();
			coroutines.Clear();
			global::LeanTween.Clear();
			Input.Clear();
			exceptions.Clear();
			Time.now = Time.deltaTime = Time.frameCount = 0;
		}

		public static void SetKey(KeyCode key, bool down) => Input.Set(Input.keys, key, down);
		public static void SetButton(string name, bool down) => Input.Set(Input.buttons, name, down);

		static bool Runs(Component c) => !c.destroyed && c.enabledSelf && c.owner.activeInHierarchy;
		static List<Component> Live()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects.ToArray()) if (go.activeInHierarchy) list.AddRange(go.components);
			return list;
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			exceptions.Add(e);
			Debug.LogException(e);
		}

		// The most derived declaration wins, private ones included; the stand-in's own classes are not searched.
		internal static object Send(object target, string message)
		{
			Type type = target.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t.Assembly != typeof(UnityHost).Assembly; t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(type, message)] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(target, null); }
			catch (Exception e) { Report(e); return null; }
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (!c.enableSent && !c.destroyed && !c.dying && c.enabledSelf && c.owner.activeInHierarchy) { c.enableSent = true; Send(c, "OnEnable"); }
		}
		internal static void Sleep(Component c)
		{
			if (c.enableSent) { c.enableSent = false; Send(c, "OnDisable"); }
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (go.activeInHierarchy == wasActive) return;
			if (wasActive) Deactivate(go); else Activate(go);
		}
		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy && !c.destroyed) Wake(c);
			foreach (Transform t in go.transform.children.ToArray())
				if (t.owner.activeSelf && go.activeInHierarchy) Activate(t.owner);
		}
		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) { Sleep(c); StopCoroutines(c); }
			foreach (Transform t in go.transform.children.ToArray())
				if (t.owner.activeSelf) Deactivate(t.owner);
		}
		internal static void StopCoroutines(Component owner)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
		}

		/// <summary>
		/// Takes effect during the call, with OnDisable and OnDestroy sent at once, whereas Unity's
		/// Object.Destroy waits until after the current Update loop.
		/// </summary>
		internal static void DestroyGameObject(GameObject go)
		{
			if (go.dying) return;
			if (go.activeInHierarchy) Deactivate(go);
			Kill(go);
			Transform p = go.transform.parentValue;
			if (p != null) p.children.Remove(go.transform);
		}
		static void Kill(GameObject go)
		{
			go.dying = true;
			foreach (Component c in go.components.ToArray()) { c.dying = true; if (c.awoken) Send(c, "OnDestroy"); }
			foreach (Transform t in go.transform.children.ToArray()) Kill(t.owner);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}
		internal static void DestroyComponent(Component c)
		{
			// Destroying a Transform is silently ignored here; Unity refuses it too but logs an
			// error.
			if (c.dying || c is Transform) return;
			c.dying = true;
			Sleep(c);
			if (c.awoken) Send(c, "OnDestroy");
			c.owner.components.Remove(c);
			c.destroyed = true;
		}
	}
}

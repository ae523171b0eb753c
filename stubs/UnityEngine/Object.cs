// Stand-in for Unity's UnityEngine.Object (the host engine is not rebuilt here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int instanceId = ++nextId;
		string objectName;
		internal bool destroyed, dying;

		public virtual string name { get => objectName; set => objectName = value; }

		static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
		public override int GetHashCode() => instanceId;

		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) UnityHost.DestroyGameObject(go);
			else if (obj is Component c) UnityHost.DestroyComponent(c);
			else obj.destroyed = true;
		}
		/// <summary>
		/// The same call as Destroy here, whereas in Unity Destroy waits until after the current
		/// frame's Update and DestroyImmediate acts at once, so the two never differ in timing
		/// here.
		/// </summary>
		public static void DestroyImmediate(Object obj) => Destroy(obj);

		// Assets (non-scene objects) are copied memberwise; AnimatorOverrideController also copies its clip table.
		internal virtual Object CloneAsset()
		{
			Object o = (Object)MemberwiseClone();
			o.instanceId = ++nextId;
			o.objectName = objectName + "(Clone)";
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)UnityHost.Clone(original, null, false); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)UnityHost.Clone(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)UnityHost.Clone(original, parent, worldPositionStays); }

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in UnityHost.objects)
			{
				if (!go.activeInHierarchy) continue;
				if (go is T g) found.Add(g);
				foreach (Component c in go.components) if (c is T t) found.Add(t);
			}
			return found.ToArray();
		}
	}
}

// Stand-in for Unity's Object.Instantiate copy of an object tree (part of the stand-in's own UnityHost), after Unity's serialized copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public static partial class UnityHost
	{
		internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.CloneAsset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			Transform st = source.transform, t = copy.transform;
			if ((object)parent != null && !parent.destroyed)
			{
				t.parentValue = parent;
				parent.children.Add(t);
				if (worldPositionStays) { t.position = st.position; t.rotation = st.rotation; }
			}
			else { t.lp = st.position; t.lr = st.rotation; }
			if (copy.activeInHierarchy) Activate(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(s.name, s.transform is RectTransform) { layer = s.layer };
			g.activeSelfValue = s.activeSelfValue;
			Transform st = s.transform, t = g.transform;
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			if (st is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
			map[s] = g;
			map[st] = t;
			foreach (Component c in s.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.owner = g;
				if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children)
			{
				Transform ct = CopyTree(child.owner, map).transform;
				ct.parentValue = t;
				t.children.Add(ct);
			}
			return g;
		}

		// Fields of the script and its bases down to MonoBehaviour: readonly, [NonSerialized] and delegate fields keep the
		// copy's own value; references into the copied tree are remapped; arrays and List<T> are new containers;
		// other collections (dictionaries, sets, ...) keep the copy's own; UnityEvents get their own listener list.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied too here, whereas Unity's Instantiate carries over
					// only public fields and fields marked SerializeField, leaving other private
					// fields at the copy's own values.
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(src);
					if (v is IEnumerable && !(v is string) && !(v is Object) && !(v is Array) && !IsList(v.GetType())) continue;
					f.SetValue(dst, CopyValue(v, map));
				}
		}
		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		internal static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is UnityEventBase e) return e.CloneEvent(map);
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v != null && IsList(v.GetType()))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) n.Add(x is Object ? CopyValue(x, map) : x);
				return n;
			}
			// Any other class instance is shared with the original here, whereas Unity's
			// serialized copy gives a Serializable class field its own instance in the clone.
			return v;
		}
	}
}

using System;
using UnityEngine;
using UnityEngine.UI;

namespace View.UI.Base
{
	/// <summary>
	/// An alias names a child object: a path from this object ("a/b"), else a nested view below it
	/// whose alias matches. A missing alias is made as a child with the component asked for; only
	/// the silent lookups answer null.
	/// </summary>
	public class UIGenericView : MonoBehaviour
	{
		public string alias { get; set; }

		public void SetText(string alias, string text)
		{
			GetComponent<Text>(alias).text = text;
		}

		public void SetActive(string alias, bool active)
		{
			GetGameObject(alias, false).SetActive(active);
		}

		public void SetSprite(string alias, Sprite sprite)
		{
			GetComponent<Image>(alias).sprite = sprite;
		}

		public void SetSliderValue(string alias, float value)
		{
			GetComponent<Slider>(alias).value = value;
		}

		public void SetToggelOn(string alias, bool on)
		{
			GetComponent<Toggle>(alias).isOn = on;
		}

		/// <summary>
		/// Replaces the button's listeners; null leaves it with none.
		/// </summary>
		public void SetButtonCallback(string alias, Action callback)
		{
			Button button = GetComponent<Button>(alias);
			button.onClick.RemoveAllListeners();
			if (callback != null)
				button.onClick.AddListener(() => callback());
		}

		public GameObject GetGameObject(string alias, bool silent)
		{
			Transform t = GetTransform(alias, silent);
			return t != null ? t.gameObject : null;
		}

		/// <summary>
		/// The objects alias0 .. alias(count-1).
		/// </summary>
		public GameObject[] GetGameObjects(string alias, int count)
		{
			GameObject[] result = new GameObject[count];
			for (int i = 0; i < count; i++)
				result[i] = GetGameObject(alias + i, false);
			return result;
		}

		public Transform GetTransform(string alias, bool silent)
		{
			Transform t = transform.Find(alias) ?? FindNested(transform, alias);
			if (t != null || silent)
				return t;
			t = transform;
			foreach (string part in alias.Split('/'))
			{
				Transform next = t.Find(part);
				if (next == null)
				{
					next = new GameObject(part, typeof(RectTransform)).transform;
					next.SetParent(t, false);
				}
				t = next;
			}
			return t;
		}

		public T GetComponent<T>(string alias)
		{
			GameObject go = GetGameObject(alias, false);
			T component = go.GetComponent<T>();
			if (component == null && typeof(Component).IsAssignableFrom(typeof(T)))
				component = (T)(object)go.AddComponent(typeof(T));
			return component;
		}

		static Transform FindNested(Transform parent, string alias)
		{
			foreach (Transform child in parent)
			{
				UIGenericView view = child.GetComponent<UIGenericView>();
				if (view != null && view.alias == alias)
					return child;
				Transform found = view == null ? FindNested(child, alias) : null;
				if (found != null)
					return found;
			}
			return null;
		}
	}
}

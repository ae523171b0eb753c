using System;
using UnityEngine;

namespace View.UI.Base
{
	public class UIGenericView : MonoBehaviour
	{
		public string alias { get; set; }

		public void SetText(string alias, string text)
		{
			throw new System.NotImplementedException();
		}

		public void SetActive(string alias, bool active)
		{
			throw new System.NotImplementedException();
		}

		public void SetSprite(string alias, Sprite sprite)
		{
			throw new System.NotImplementedException();
		}

		public void SetSliderValue(string alias, float value)
		{
			throw new System.NotImplementedException();
		}

		public void SetToggelOn(string alias, bool on)
		{
			throw new System.NotImplementedException();
		}

		public void SetButtonCallback(string alias, Action callback)
		{
			throw new System.NotImplementedException();
		}

		public GameObject GetGameObject(string alias, bool silent)
		{
			throw new System.NotImplementedException();
		}

		public GameObject[] GetGameObjects(string alias, int count)
		{
			throw new System.NotImplementedException();
		}

		public Transform GetTransform(string alias, bool silent)
		{
			throw new System.NotImplementedException();
		}

		public T GetComponent<T>(string alias)
		{
			throw new System.NotImplementedException();
		}
	}
}

using System;
using UnityEngine;
using UnityEngine.Events;

namespace View.UI.Base
{
	public class UIBaseView : UIGenericMonoBehaviour
	{
		public Action OnHide_Callback { get; set; }
		public Action OnUpdateContentOnShow_Callback { get; set; }
		public UnityEvent OnShowHandler { get; } = new UnityEvent();
		public UnityEvent OnHideHandler { get; } = new UnityEvent();
		public bool isShown { get { throw new System.NotImplementedException(); } }

		public void Show()
		{
			throw new System.NotImplementedException();
		}

		public void Show(bool show)
		{
			throw new System.NotImplementedException();
		}

		public void Hide()
		{
			throw new System.NotImplementedException();
		}

		protected void BindCloseButton()
		{
			throw new System.NotImplementedException();
		}

		protected virtual void OnHide()
		{
			throw new System.NotImplementedException();
		}

		public static GameObject InstantiatePrefab(GameObject prefab, Transform parent, string alias, float scale)
		{
			throw new System.NotImplementedException();
		}
	}
}

/*
 * Base window. Show activates the object, tells the nearest WindowsManager above it, then raises
 * OnShowHandler and the content-update callback. Hide does the reverse and ends in the overridable
 * OnHide, which runs OnHide_Callback before OnHideHandler. Subclasses wire their close button with
 * BindCloseButton. InstantiatePrefab makes a named, scaled and active copy of a prefab.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace View.UI.Base
{
	/// <summary>
	/// A window: shown while its object is active; a window under a WindowsManager is on its stack
	/// while shown.
	/// </summary>
	public class UIBaseView : UIGenericMonoBehaviour
	{
		public Action OnHide_Callback { get; set; }
		public Action OnUpdateContentOnShow_Callback { get; set; }
		public UnityEvent OnShowHandler { get; } = new UnityEvent();
		public UnityEvent OnHideHandler { get; } = new UnityEvent();
		public bool isShown { get { return gameObject.activeSelf; } }
		public bool isVisible { get { return gameObject.activeInHierarchy; } }

		public void Show()
		{
			// Activated first, so the manager and listeners see the window as shown. Calling Show
			// on a shown window still repeats every notification.
			gameObject.SetActive(true);
			WindowsManager windows = GetComponentInParent<WindowsManager>();
			if (windows != null)
				windows.OnShown(this);
			OnShowHandler.Invoke();
			if (OnUpdateContentOnShow_Callback != null)
				OnUpdateContentOnShow_Callback();
		}

		public void Show(bool show)
		{
			if (show)
				Show();
			else
				Hide();
		}

		public void Hide()
		{
			// Hiding a hidden window does nothing, so OnHide never runs twice in a row.
			if (!isShown)
				return;
			WindowsManager windows = GetComponentInParent<WindowsManager>();
			gameObject.SetActive(false);
			if (windows != null)
				windows.OnHidden(this);
			OnHide();
		}

		protected void BindCloseButton()
		{
			genericView.SetButtonCallback("btnClose", Hide);
		}

		protected virtual void OnHide()
		{
			if (OnHide_Callback != null)
				OnHide_Callback();
			OnHideHandler.Invoke();
		}

		public static GameObject InstantiatePrefab(GameObject prefab, Transform parent, string alias, float scale)
		{
			// With worldPositionStays false, the copy keeps the prefab's local transform under
			// parent.
			GameObject go = Instantiate(prefab, parent, false);
			go.name = alias;
			// The scale is uniform: 0.5 gives (0.5, 0.5, 0.5).
			go.transform.localScale = Vector3.one * scale;
			go.SetActive(true);
			return go;
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;
using View.UI.Base;

namespace View.UI
{
	/// <summary>
	/// The stack of shown windows below it; the last shown is current. Every window but the quest
	/// list and the trainer info is modal and hides the overhead UI.
	/// </summary>
	public class WindowsManager : MonoBehaviour
	{
		readonly List<UIBaseView> shown = new List<UIBaseView>();

		public event Action<WindowTypes, UIBaseView> OnWindowOpenedEvent;
		public event Action<WindowTypes> OnWindowCloseEvent;
		public event Action<bool, bool> OnWindowOpened_Callback;

		public void ShowDefault()
		{
			for (int i = shown.Count - 1; i >= 0; i--)
				if (i < shown.Count)
					shown[i].Hide();
		}

		public WindowTypes GetCurrentType()
		{
			return shown.Count > 0 ? TypeOf(shown[shown.Count - 1]) : WindowTypes.None;
		}

		public static WindowTypes TypeOf(UIBaseView view)
		{
			if (view is ConfirmWnd)
				return WindowTypes.PopUp;
			if (view is HQView)
				return WindowTypes.HQ;
			if (view is TrainerInfoView)
				return WindowTypes.TrainersInfoView;
			return WindowTypes.Window;
		}

		public void OnShown(UIBaseView view)
		{
			shown.Remove(view);
			shown.Add(view);
			if (OnWindowOpenedEvent != null)
				OnWindowOpenedEvent(TypeOf(view), view);
			bool modal = !(view is VisitorQuestsView || view is TrainerInfoView);
			if (OnWindowOpened_Callback != null)
				OnWindowOpened_Callback(modal, modal);
		}

		public void OnHidden(UIBaseView view)
		{
			if (shown.Remove(view) && OnWindowCloseEvent != null)
				OnWindowCloseEvent(TypeOf(view));
		}
	}
}

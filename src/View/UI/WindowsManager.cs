using System;
using View.UI.Base;

namespace View.UI
{
	public class WindowsManager
	{
		public event Action<WindowTypes, UIBaseView> OnWindowOpenedEvent;
		public event Action<WindowTypes> OnWindowCloseEvent;
		public event Action<bool, bool> OnWindowOpened_Callback;

		public void ShowDefault()
		{
			throw new System.NotImplementedException();
		}

		public WindowTypes GetCurrentType()
		{
			throw new System.NotImplementedException();
		}
	}
}

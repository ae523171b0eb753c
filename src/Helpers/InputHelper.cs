using System;

namespace Helpers
{
	public class InputHelper
	{
		public static InputHelper _instance { get { throw new System.NotImplementedException(); } }

		public void ShowInput(string text, Action<string> callback, int maxLength)
		{
			throw new System.NotImplementedException();
		}

		public static void Close()
		{
			throw new System.NotImplementedException();
		}
	}
}

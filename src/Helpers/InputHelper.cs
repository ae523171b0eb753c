using System;
using UnityEngine;
using UnityEngine.UI;

namespace Helpers
{
	/// <summary>
	/// The one text input of the game: an InputField on the "InputHelper" object, made on first use.
	/// The callback hears every change of the text, and null when the edit ends.
	/// </summary>
	public class InputHelper : MonoBehaviour
	{
		static InputHelper instance;
		InputField field;
		Action<string> callback;

		public static InputHelper _instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("InputHelper", typeof(RectTransform));
					instance = go.AddComponent<InputHelper>();
					instance.field = go.AddComponent<InputField>();
					instance.field.onValueChanged.AddListener(text => { if (instance.callback != null) instance.callback(text); });
					instance.field.onEndEdit.AddListener(text => { if (instance.callback != null) instance.callback(null); });
					go.SetActive(false);
				}
				return instance;
			}
		}

		public void ShowInput(string text, Action<string> callback, int maxLength)
		{
			this.callback = null;
			gameObject.SetActive(true);
			field.characterLimit = maxLength;
			field.text = text;
			this.callback = callback;
			field.ActivateInputField();
		}

		public static void Close()
		{
			if (instance == null)
				return;
			instance.callback = null;
			instance.field.DeactivateInputField();
			instance.gameObject.SetActive(false);
		}
	}
}

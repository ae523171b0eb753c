using System;
using UnityEngine.UI;
using View.UI.Base;

namespace View.UI.HUD
{
	/// <summary>
	/// Keeps its button usable only while CanEnabled_Callback allows it, and shows "lock" otherwise.
	/// </summary>
	public class HUDFeatureEnabler : UIGenericMonoBehaviour
	{
		public Func<bool> CanEnabled_Callback { get; set; }

		void Update()
		{
			bool on = CanEnabled_Callback == null || CanEnabled_Callback();
			(GetComponent<Button>() ?? gameObject.AddComponent<Button>()).interactable = on;
			genericView.SetActive("lock", !on);
		}
	}
}

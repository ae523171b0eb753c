using System;

namespace View.UI.HUD
{
	public class HUDFeatureEnabler
	{
		public Func<bool> CanEnabled_Callback { get; set; }
	}
}

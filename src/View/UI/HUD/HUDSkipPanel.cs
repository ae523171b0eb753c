using System;
using UnityEngine;

namespace View.UI.HUD
{
	public class HUDSkipPanel
	{
		public void Display(TimeSpan totalTime, DateTime endTime, Func<double, int> skipCostGetter, Action onSkip, Func<bool> hideCondition, Sprite icon, string caption)
		{
			throw new System.NotImplementedException();
		}

		public void Hide()
		{
			throw new System.NotImplementedException();
		}
	}
}

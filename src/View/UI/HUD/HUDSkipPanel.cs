using System;
using UnityEngine;
using View.UI.Base;

namespace View.UI.HUD
{
	/// <summary>
	/// Counts down to endTime on the game clock, showing the time left and the skip price for it
	/// (a price below 0 hides the skip button); hides when hideCondition holds or the time is up.
	/// </summary>
	public class HUDSkipPanel : UIGenericMonoBehaviour
	{
		TimeSpan totalTime;
		DateTime endTime;
		Func<double, int> skipCostGetter;
		Action onSkip;
		Func<bool> hideCondition;

		public void Display(TimeSpan totalTime, DateTime endTime, Func<double, int> skipCostGetter, Action onSkip, Func<bool> hideCondition, Sprite icon, string caption)
		{
			this.totalTime = totalTime;
			this.endTime = endTime;
			this.skipCostGetter = skipCostGetter;
			this.onSkip = onSkip;
			this.hideCondition = hideCondition;
			gameObject.SetActive(true);
			genericView.SetText("caption", caption);
			genericView.SetSprite("icon", icon);
			genericView.SetButtonCallback("btnSkip", Skip);
			Update();
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		void Update()
		{
			TimeSpan left = endTime - Core.GameTime.now;
			if ((hideCondition != null && hideCondition()) || left <= TimeSpan.Zero)
			{
				Hide();
				return;
			}
			int seconds = (int)Math.Ceiling(left.TotalSeconds);
			genericView.SetText("time", string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60));
			genericView.SetSliderValue("progress", totalTime.TotalSeconds > 0 ? (float)(1.0 - left.TotalSeconds / totalTime.TotalSeconds) : 1.0f);
			int cost = skipCostGetter != null ? skipCostGetter(left.TotalSeconds) : -1;
			genericView.SetActive("btnSkip", cost >= 0);
			genericView.SetText("btnSkip/price", cost.ToString());
		}

		void Skip()
		{
			if (onSkip != null)
				onSkip();
			Hide();
		}
	}
}

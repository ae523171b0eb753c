/*
 * Style window. Awake wires the close, buy-decor and expand buttons to events that are raised only
 * when they have listeners. Three setters write the style level, club size and decor figures into
 * named children.
 */
using System;
using View.UI.Base;

namespace View.UI
{
	public class StyleWindowView : UIBaseView
	{
		public event Action onBuyDecorPress;
		public event Action onGymExpandPress;

		void Awake()
		{
			BindCloseButton();
			// Events are read at click time, so listeners may subscribe after Awake.
			genericView.SetButtonCallback("btnBuyDecor", () => {
				if (onBuyDecorPress != null)
					onBuyDecorPress();
			});
			genericView.SetButtonCallback("btnExpand", () => {
				if (onGymExpandPress != null)
					onGymExpandPress();
			});
		}

		public void SetStyleLevelData(int styleLevel, int normalStyle, int maxNormalStyleForLevel)
		{
			genericView.SetText("styleLevel", styleLevel.ToString());
			genericView.SetText("stylePoints", normalStyle + "/" + maxNormalStyleForLevel);
			// A maximum of 0 or less gives an empty bar instead of a division by zero. For
			// example, 30 of 120 shows "30/120" and fills the bar to 0.25.
			genericView.SetSliderValue("styleProgress", maxNormalStyleForLevel > 0 ? (float)normalStyle / maxNormalStyleForLevel : 0.0f);
		}

		public void SetStyleExpandData(int clubSize, int gymSizePoints)
		{
			genericView.SetText("clubSize", clubSize.ToString());
			genericView.SetText("clubSizePoints", gymSizePoints.ToString());
		}

		public void SetDecorStylePoints(int decorsCount, int decorsStyle)
		{
			genericView.SetText("decorCount", decorsCount.ToString());
			genericView.SetText("decorPoints", decorsStyle.ToString());
		}
	}
}

using System;
using View.UI.Base;

namespace View.UI
{
	public class StyleWindowView : UIBaseView
	{
		public event Action onBuyDecorPress;
		public event Action onGymExpandPress;

		public void SetStyleLevelData(int styleLevel, int normalStyle, int maxNormalStyleForLevel)
		{
			throw new System.NotImplementedException();
		}

		public void SetStyleExpandData(int clubSize, int gymSizePoints)
		{
			throw new System.NotImplementedException();
		}

		public void SetDecorStylePoints(int decorsCount, int decorsStyle)
		{
			throw new System.NotImplementedException();
		}
	}
}

using System;
using View.UI.Base;

namespace View.UI
{
	/// <summary>
	/// Shows the storage text and fill from its getters each time it is shown.
	/// </summary>
	public class MakeJuiceView : UIBaseView
	{
		public Func<string> storageInfoGetter { get; set; }
		public Func<float> storageCapacityGetter { get; set; }

		void Awake()
		{
			BindCloseButton();
			OnShowHandler.AddListener(() => {
				if (storageInfoGetter != null)
					genericView.SetText("storageInfo", storageInfoGetter());
				if (storageCapacityGetter != null)
					genericView.SetSliderValue("storageCapacity", storageCapacityGetter());
			});
		}
	}
}

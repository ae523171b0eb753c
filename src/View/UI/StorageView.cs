using System;
using System.Collections.Generic;
using View.UI.Base;

namespace View.UI
{
	public class StorageView : UIBaseView
	{
		public event Action OnShow_Callback;
		public event Action onShowByCityClick;

		public List<StorageViewItem> items { get; } = new List<StorageViewItem>();
		public string capacityRatioStr { set { throw new System.NotImplementedException(); } }
		public float capacityRatio { set { throw new System.NotImplementedException(); } }

		public void UpdateItemsCount(int count)
		{
			throw new System.NotImplementedException();
		}
	}
}

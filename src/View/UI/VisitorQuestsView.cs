using System;
using System.Collections.Generic;
using View.UI.Base;

namespace View.UI
{
	public class VisitorQuestsView : UIBaseView
	{
		public Action<VisitorQuestsViewItem> OnItemSelected_Callback { get; set; }
		public Action OnLiveUpdate_Callback { get; set; }
		public List<VisitorQuestsViewItem> items { get; } = new List<VisitorQuestsViewItem>();
		public bool isVisible { get { throw new System.NotImplementedException(); } }
		public string txtVisitorCount { set { throw new System.NotImplementedException(); } }

		public void UpdateItemsCount(int count)
		{
			throw new System.NotImplementedException();
		}

		public void SetSelectedItem(VisitorQuestsViewItem item)
		{
			throw new System.NotImplementedException();
		}
	}
}

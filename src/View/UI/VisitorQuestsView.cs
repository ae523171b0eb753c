/*
 * Backs a list of quest rows. Each Update call fires OnLiveUpdate_Callback if set,
 * UpdateItemsCount resizes items through UIBaseViewListItem.UpdateItemsCount and hooks the select
 * button of each new row to OnItemSelected_Callback, and SetSelectedItem highlights one row.
 */
using System;
using System.Collections.Generic;
using View.UI.Base;

namespace View.UI
{
	/// <summary>
	/// The quest list; while shown it asks for a live update every frame.
	/// </summary>
	public class VisitorQuestsView : UIBaseView
	{
		public Action<VisitorQuestsViewItem> OnItemSelected_Callback { get; set; }
		public Action OnLiveUpdate_Callback { get; set; }
		public List<VisitorQuestsViewItem> items { get; } = new List<VisitorQuestsViewItem>();
		public string txtVisitorCount { set { genericView.SetText("visitorCount", value); } }

		void Awake()
		{
			BindCloseButton();
		}

		void Update()
		{
			if (OnLiveUpdate_Callback != null)
				OnLiveUpdate_Callback();
		}

		public void UpdateItemsCount(int count)
		{
			int made = items.Count;
			UIBaseViewListItem.UpdateItemsCount(genericView, genericView.GetTransform("items", false), items, count);
			// Only rows from the earlier count upward get a callback, so rows kept from before are
			// not hooked twice; if the list shrank, the loop does nothing.
			for (int i = made; i < items.Count; i++)
			{
				VisitorQuestsViewItem item = items[i];
				item.genericView.SetButtonCallback("btnSelect", () => {
					if (OnItemSelected_Callback != null)
						OnItemSelected_Callback(item);
				});
			}
		}

		public void SetSelectedItem(VisitorQuestsViewItem item)
		{
			// Passing null, or a row not in items, deselects every row.
			foreach (VisitorQuestsViewItem i in items)
				i.selected = i == item;
		}
	}
}

/*
 * Storage window. Its item views live in items and are resized through UIBaseViewListItem under
 * the items child. Capacity is shown both as text and as a bar. Each show raises OnShow_Callback
 * through OnShowHandler.
 */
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
		public string capacityRatioStr { set { genericView.SetText("capacity", value); } }
		public float capacityRatio { set { genericView.SetSliderValue("capacityBar", value); } }

		void Awake()
		{
			BindCloseButton();
			// Hooked in Awake, so every Show, from any caller, raises OnShow_Callback.
			OnShowHandler.AddListener(() => {
				if (OnShow_Callback != null)
					OnShow_Callback();
			});
		}

		public void UpdateItemsCount(int count)
		{
			// The items parent is looked up on each call.
			UIBaseViewListItem.UpdateItemsCount(genericView, genericView.GetTransform("items", false), items, count);
		}

		/// <summary>
		/// The city's storage was clicked: the presenter decides whether to show the window.
		/// </summary>
		public void ShowByCityClick()
		{
			if (onShowByCityClick != null)
				onShowByCityClick();
		}
	}
}

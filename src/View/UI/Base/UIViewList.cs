/*
 * Generic list view. items holds the item views, and UpdateItemsCount passes them with itemsRoot
 * and the wanted count to UIBaseViewListItem.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View.UI.Base
{
	public class UIViewList<T> : UIGenericMonoBehaviour where T : UIBaseViewListItem
	{
		/// <summary>
		/// Set by subclasses; it is the parent passed on for the item views.
		/// </summary>
		protected Transform itemsRoot { get; set; }
		public List<T> items { get; } = new List<T>();

		public void UpdateItemsCount(int count)
		{
			UIBaseViewListItem.UpdateItemsCount(genericView, itemsRoot, items, count);
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace View.UI.Base
{
	public class UIBaseViewListItem : UIGenericMonoBehaviour
	{
		public int idx { get; set; }

		protected void Awake()
		{
			// The row's view is made before the row scripts read it.
			if (GetComponent<UIGenericView>() == null)
				gameObject.AddComponent<UIGenericView>();
		}

		/// <summary>
		/// Keeps the first count rows of items, making the missing ones from the hidden "item"
		/// template of view (under root, else beside the template) and destroying the rest.
		/// </summary>
		public static void UpdateItemsCount<T>(UIGenericView view, Transform root, List<T> items, int count) where T : UIBaseViewListItem
		{
			GameObject template = view.GetGameObject("item", false);
			template.SetActive(false);
			if (template.GetComponent<T>() == null)
				template.AddComponent<T>();
			while (items.Count > count)
			{
				Destroy(items[items.Count - 1].gameObject);
				items.RemoveAt(items.Count - 1);
			}
			while (items.Count < count)
			{
				GameObject row = Instantiate(template, root ?? template.transform.parent, false);
				row.name = "item" + items.Count;
				row.SetActive(true);
				T item = row.GetComponent<T>();
				item.idx = items.Count;
				items.Add(item);
			}
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace View.UI.Base
{
	public class UIViewList<T> : UIGenericMonoBehaviour
	{
		protected Transform itemsRoot { get; set; }
		public List<T> items { get; } = new List<T>();

		public void UpdateItemsCount(int count)
		{
			throw new System.NotImplementedException();
		}
	}
}

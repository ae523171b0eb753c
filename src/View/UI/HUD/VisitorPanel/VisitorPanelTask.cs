/*
 * One task line of the visitor panel; every setter writes into a child of its content object.
 */
using UnityEngine;
using View.UI.Base;

namespace View.UI.HUD.VisitorPanel
{
	public class VisitorPanelTask : UIGenericMonoBehaviour
	{
		/// <summary>
		/// Hiding content also hides everything the other setters write into.
		/// </summary>
		public bool empty { set { genericView.SetActive("content", !value); } }
		/// <summary>
		/// A tier of 2 shows "2"; a tier of 0 or below shows blank text.
		/// </summary>
		public int tier { set { genericView.SetText("content/tier", value > 0 ? value.ToString() : ""); } }
		public Sprite exerciseSprite { set { genericView.SetSprite("content/icon", value); } }
		public string txtCount { set { genericView.SetText("content/count", value); } }
		public bool done { set { genericView.SetActive("content/done", value); } }
	}
}

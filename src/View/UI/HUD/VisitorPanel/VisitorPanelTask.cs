using UnityEngine;

namespace View.UI.HUD.VisitorPanel
{
	public class VisitorPanelTask
	{
		public bool empty { set { throw new System.NotImplementedException(); } }
		public int tier { set { throw new System.NotImplementedException(); } }
		public Sprite exerciseSprite { set { throw new System.NotImplementedException(); } }
		public string txtCount { set { throw new System.NotImplementedException(); } }
		public bool done { set { throw new System.NotImplementedException(); } }
	}
}

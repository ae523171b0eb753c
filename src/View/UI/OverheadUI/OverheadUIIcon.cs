using UnityEngine;

namespace View.UI.OverheadUI
{
	public class OverheadUIIcon : MonoBehaviour
	{
		public bool visible { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public bool frontIcon { set { throw new System.NotImplementedException(); } }
		public float autoHideDelay { set { throw new System.NotImplementedException(); } }
		public float scaleRatio { set { throw new System.NotImplementedException(); } }
	}
}

using UnityEngine;

namespace View.UI.Base
{
	public class UIGenericMonoBehaviour : MonoBehaviour
	{
		public UIGenericView genericView { get { throw new System.NotImplementedException(); } }
	}
}

/*
 * Debug panel that exposes its btnAddSportsman button, looked up by name on each access.
 */
using UnityEngine.UI;
using View.UI.Base;

namespace View.UI
{
	public class DbgView : UIGenericMonoBehaviour
	{
		public Button btnAddSportsman { get { return genericView.GetComponent<Button>("btnAddSportsman"); } }
	}
}

using UnityEngine.UI;

namespace View.UI
{
	public class DbgView
	{
		public Button btnAddSportsman { get { throw new System.NotImplementedException(); } }
	}
}

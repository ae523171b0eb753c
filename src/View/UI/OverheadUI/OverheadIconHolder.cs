namespace View.UI.OverheadUI
{
	public class OverheadIconHolder
	{
		public OverheadUIIcon icon { get { throw new System.NotImplementedException(); } }
	}
}

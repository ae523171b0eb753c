using View.UI.Base;

namespace View.UI
{
	public class StorageViewItem : UIBaseViewListItem
	{
		public UIHint hint { get { throw new System.NotImplementedException(); } }
	}
}

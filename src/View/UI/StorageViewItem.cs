/*
 * A storage list item whose hint component sits on its icon child.
 */
using View.UI.Base;

namespace View.UI
{
	public class StorageViewItem : UIBaseViewListItem
	{
		public UIHint hint { get { return genericView.GetComponent<UIHint>("icon"); } }
	}
}

namespace View.UI.Base
{
	public class UIBaseViewListItem : UIGenericMonoBehaviour
	{
		public int idx { get; set; }

		protected void Awake()
		{
			throw new System.NotImplementedException();
		}
	}
}

namespace View.UI
{
	public class UIHint
	{
		public string title { set { throw new System.NotImplementedException(); } }
		public string desc { set { throw new System.NotImplementedException(); } }
	}
}

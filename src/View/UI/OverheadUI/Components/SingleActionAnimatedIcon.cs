namespace View.UI.OverheadUI.Components
{
	public class SingleActionAnimatedIcon : SingleActionIcon
	{
		public enum Animations
		{
			Shaking
		}

		public Animations curAnimation { set { throw new System.NotImplementedException(); } }
	}
}

namespace View.UI.OverheadUI.Components
{
	public class AnimatedActionIcon : SingleActionIcon
	{
		public enum AnimationType
		{
			VerticalFading,
			JumpingTimer
		}

		public AnimationType animationType { set { throw new System.NotImplementedException(); } }
	}
}

using UnityEngine;

namespace View.UI.OverheadUI.Components
{
	/// <summary>
	/// VerticalFading rises by half a unit over a second; JumpingTimer pulses its scale.
	/// </summary>
	public class AnimatedActionIcon : SingleActionIcon
	{
		public enum AnimationType
		{
			VerticalFading,
			JumpingTimer
		}

		public AnimationType animationType
		{
			set
			{
				LeanTween.cancel(gameObject);
				if (value == AnimationType.VerticalFading)
					LeanTween.move(gameObject, transform.position + Vector3.up * 0.5f, 1.0f);
				else
					LeanTween.scale(gameObject, transform.localScale * 1.2f, 0.3f).setLoopPingPong(-1);
			}
		}
	}
}

/*
 * Clickable overhead icon that can play an animation.
 */
using UnityEngine;

namespace View.UI.OverheadUI.Components
{
	public class SingleActionAnimatedIcon : SingleActionIcon
	{
		public enum Animations
		{
			Shaking
		}

		public Animations curAnimation
		{
			set
			{
				// Any assigned value starts the same endless shake. The z rotation ping-pongs to
				// 10 degrees over 0.1 s, and earlier tweens on the object are cancelled first.
				LeanTween.cancel(gameObject);
				LeanTween.rotate(gameObject, new Vector3(0.0f, 0.0f, 10.0f), 0.1f).setLoopPingPong(-1);
			}
		}
	}
}

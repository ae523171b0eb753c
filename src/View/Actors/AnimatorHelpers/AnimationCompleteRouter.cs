/*
 * Exposes a single UnityEvent carrying an int for animation-complete notifications; it has no
 * logic of its own.
 */
using UnityEngine;
using UnityEngine.Events;

namespace View.Actors.AnimatorHelpers
{
	public class AnimationCompleteRouter : MonoBehaviour
	{
		public UnityEvent<int> animationCompleteEvent { get; } = new UnityEvent<int>();
	}
}

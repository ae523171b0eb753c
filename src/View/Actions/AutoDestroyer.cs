/*
 * Removes its own GameObject when Update runs: at once in the editor outside play mode, otherwise
 * through deferred Destroy.
 */
using UnityEngine;

namespace View.Actions
{
	[DisallowMultipleComponent]
	[ExecuteInEditMode]
	internal class AutoDestroyer : MonoBehaviour
	{
		private void Update()
		{
			if (	Application		.isEditor 
				&& !Application		.isPlaying
			)
			{
				DestroyImmediate	(gameObject);
			} else {
				Destroy				(gameObject);
			}
		}
	}
}

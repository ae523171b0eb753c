using UnityEngine;

namespace View.UI.OverheadUI
{
	/// <summary>
	/// An icon over an actor: visible while its object is active; the front icon draws last; after
	/// autoHideDelay seconds (above 0) it hides itself.
	/// </summary>
	public class OverheadUIIcon : MonoBehaviour
	{
		float hideTime = -1.0f;

		public bool visible { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }
		public bool frontIcon { set { if (value) transform.SetAsLastSibling(); } }
		public float autoHideDelay { set { hideTime = value > 0.0f ? Time.time + value : -1.0f; } }
		public float scaleRatio { set { transform.localScale = Vector3.one * value; } }

		void Update()
		{
			if (hideTime >= 0.0f && Time.time >= hideTime)
			{
				hideTime = -1.0f;
				visible = false;
			}
		}
	}
}

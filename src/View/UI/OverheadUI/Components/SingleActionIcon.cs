using UnityEngine;
using UnityEngine.Events;

namespace View.UI.OverheadUI.Components
{
	public class SingleActionIcon : MonoBehaviour
	{
		public class Holder : OverheadIconHolder
		{
		}

		public UnityEvent onClick { get; } = new UnityEvent();
	}
}

/*
 * Overhead icon with one action: a pointer click on it raises onClick. Holder is its
 * OverheadIconHolder type and has no members of its own.
 */
using UnityEngine.EventSystems;
using UnityEngine.Events;
using View.UI.Base;

namespace View.UI.OverheadUI.Components
{
	public class SingleActionIcon : UIGenericMonoBehaviour, IPointerClickHandler
	{
		public class Holder : OverheadIconHolder
		{
		}

		public UnityEvent onClick { get; } = new UnityEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			onClick.Invoke();
		}
	}
}

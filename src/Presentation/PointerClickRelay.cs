using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Presentation
{
	/// <summary>
	/// Added by the presenters to actors and the room floor to hear their pointer clicks.
	/// </summary>
	public class PointerClickRelay : MonoBehaviour, IPointerClickHandler
	{
		public Action<PointerEventData> onClick;

		public void OnPointerClick(PointerEventData eventData)
		{
			if (onClick != null)
				onClick(eventData);
		}
	}
}

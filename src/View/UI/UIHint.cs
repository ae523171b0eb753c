using UnityEngine;
using UnityEngine.EventSystems;

namespace View.UI
{
	/// <summary>
	/// A click on its object shows the tooltip with the hint's title and description next to it.
	/// </summary>
	public class UIHint : MonoBehaviour, IPointerClickHandler
	{
		public string title { get; set; }
		public string desc { get; set; }

		public void OnPointerClick(PointerEventData eventData)
		{
			TooltipView tooltip = TooltipView.instance;
			if (tooltip == null)
				return;
			tooltip.title = title;
			tooltip.description = desc;
			tooltip.Show((RectTransform)transform);
		}
	}
}

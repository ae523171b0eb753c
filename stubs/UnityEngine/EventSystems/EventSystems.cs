// Stand-in for Unity's UnityEngine.EventSystems (pointer events and click handlers) (the host engine is not rebuilt here).
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class EventSystem : MonoBehaviour { }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData() : base(null) { }
		public RaycastResult pointerPressRaycast { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
		public Vector3 worldPosition { get; set; }
	}
}

/*
 * Implements IEquipmentActor with fixed points. The approach and leaving point is approachOffset
 * turned into world space, and the use point is the equipment's own transform.
 * GetClosestApproachingPoint caches the point it returns, and GetLastClosestApproachingPoint
 * reports it until StopUsingEquipment clears it. Clicks are raised on onPointerClick with the
 * public id, which Init does not set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Data.Estate.Info;

namespace View.Actors
{
	/// <summary>
	/// An equipment of the room: users approach from approachOffset (local), use it at its own place
	/// and turn, and leave back to the approaching point.
	/// </summary>
	public class EquipmentActor : MonoBehaviour, IEquipmentActor, IPointerClickHandler
	{
		public int id;
		public readonly ActorPointerClickEvent<int> onPointerClick = new ActorPointerClickEvent<int>();

		[SerializeField]
		protected Vector3 approachOffset = new Vector3(0.0f, 0.0f, -1.0f);

		NavigationPoint? lastApproachingPoint;

		public IEquipmentInfo equipmentInfo { get; private set; }

		public void Init(IEquipmentInfo equipmentInfo)
		{
			this.equipmentInfo = equipmentInfo;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			onPointerClick.Invoke(id, eventData);
		}

		public NavigationPoint? GetLastClosestApproachingPoint()
		{
			return lastApproachingPoint;
		}

		public NavigationPoint GetClosestApproachingPoint(Vector3 position, int areaMask, int exerciseTier)
		{
			// The result depends only on the transform, not on the given position, mask or tier.
			lastApproachingPoint = ApproachingPoint();
			return lastApproachingPoint.Value;
		}

		public NavigationPoint StartUsingEquipment(Transform user, int exerciseTier)
		{
			// The user stands at the equipment's pivot, facing along its rotation.
			return new NavigationPoint(transform.position, transform.rotation);
		}

		public NavigationPoint GetLeavingPoint(Vector3 position, int areaMask)
		{
			return ApproachingPoint();
		}

		public void StopUsingEquipment()
		{
			// Clears the cached point, so GetLastClosestApproachingPoint returns null until the
			// next approach.
			lastApproachingPoint = null;
		}

		NavigationPoint ApproachingPoint()
		{
			return new NavigationPoint(transform.TransformPoint(approachOffset), transform.rotation);
		}
	}
}

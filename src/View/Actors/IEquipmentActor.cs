/*
 * Contract for equipment that characters use: the closest point to approach from, kept for a later
 * lookup, the point to stand at while using it, a point to leave by, and a call to end the use.
 */
using UnityEngine;
using Data.Estate.Info;

namespace View.Actors
{
	public interface IEquipmentActor
	{
		GameObject gameObject { get; }
		IEquipmentInfo equipmentInfo { get; }
		NavigationPoint? GetLastClosestApproachingPoint();
		NavigationPoint GetClosestApproachingPoint(Vector3 position, int areaMask, int exerciseTier);
		NavigationPoint StartUsingEquipment(Transform user, int exerciseTier);
		NavigationPoint GetLeavingPoint(Vector3 position, int areaMask);
		void StopUsingEquipment();

		void Init(IEquipmentInfo equipmentInfo);
	}
}

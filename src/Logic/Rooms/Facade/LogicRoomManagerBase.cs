/*
 * Room facade over the single club room: every room type maps to the club's equipment, capacity
 * and name, and expanding any type expands the club.
 */
using Data.Room;
using Logic.FacadesBase;

namespace Logic.Rooms.Facade
{
	public class LogicRoomManagerBase : BaseLogicFacade
	{
		public System.Collections.Generic.IEnumerable<Logic.Estate.Equipment> GetEquipment(RoomType roomType)
		{
			return gameCore.rooms.equipment;
		}

		public RoomCapacity roomCapacity { get { return gameCore.rooms.capacity; } }

		public void ExpandRoom(RoomType roomType)
		{
			gameCore.rooms.Expand();
		}

		public string GetRoomNameOfType(RoomType roomType)
		{
			return gameCore.rooms.clubName;
		}
	}
}

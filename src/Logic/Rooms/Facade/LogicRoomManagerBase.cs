using Data.Room;
using Logic.FacadesBase;

namespace Logic.Rooms.Facade
{
	public class LogicRoomManagerBase : BaseLogicFacade
	{
		public System.Collections.Generic.IEnumerable<Logic.Estate.Equipment> GetEquipment(RoomType roomType)
		{
			throw new System.NotImplementedException();
		}

		public RoomCapacity roomCapacity { get { throw new System.NotImplementedException(); } }

		public string GetRoomNameOfType(RoomType roomType)
		{
			throw new System.NotImplementedException();
		}
	}
}

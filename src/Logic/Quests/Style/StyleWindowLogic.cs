using Data.Room;
using Logic.FacadesBase;

namespace Logic.Quests.Style
{
	public class StyleWindowLogic : BaseLogicFacade
	{
		public string GetClubRoomName()
		{
			throw new System.NotImplementedException();
		}

		public RoomCapacity GetRoomCapacity()
		{
			throw new System.NotImplementedException();
		}

		public int GetClubSize()
		{
			throw new System.NotImplementedException();
		}

		public int GetGymSizeStylePoints()
		{
			throw new System.NotImplementedException();
		}

		public int GetDecorsCount()
		{
			throw new System.NotImplementedException();
		}

		public int GetDecorsStyle()
		{
			throw new System.NotImplementedException();
		}
	}
}

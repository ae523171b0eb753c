/*
 * Read-only queries for the style window: club name, style capacity and size style points come
 * from the rooms logic, floor area is width × height (10×8 gives 80), and decor style is decor
 * count × per-decor style.
 */
using Data;
using Data.Room;
using Logic.FacadesBase;

namespace Logic.Quests.Style
{
	public class StyleWindowLogic : BaseLogicFacade
	{
		public string GetClubRoomName()
		{
			return gameCore.rooms.clubName;
		}

		public RoomCapacity GetRoomCapacity()
		{
			return gameCore.rooms.capacity;
		}

		public int GetClubSize()
		{
			return gameCore.rooms.clubSize.x * gameCore.rooms.clubSize.y;
		}

		public int GetGymSizeStylePoints()
		{
			return gameCore.rooms.sizePoints;
		}

		public int GetDecorsCount()
		{
			return DataTables.instance.club.decors;
		}

		public int GetDecorsStyle()
		{
			return DataTables.instance.club.decors * DataTables.instance.club.decorStyle;
		}
	}
}

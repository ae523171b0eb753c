using UnityEngine;
using Data.Room;

namespace View.Rooms
{
	public class RoomCoordsMapper
	{
		/// <summary>
		/// position holds the room-local (x, z).
		/// </summary>
		public RoomCoordinates ConvertPositionToRoomCoordinatesRounded(Vector2 position)
		{
			throw new System.NotImplementedException();
		}

		public RoomCoordinates ConvertPositionToRoomCoordinatesRounded(Vector3 position)
		{
			throw new System.NotImplementedException();
		}
	}
}

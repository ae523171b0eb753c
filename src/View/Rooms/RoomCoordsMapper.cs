using UnityEngine;
using Data.Room;

namespace View.Rooms
{
	/// <summary>
	/// A room cell is one unit of the room's local x and z.
	/// </summary>
	public class RoomCoordsMapper
	{
		/// <summary>
		/// position holds the room-local (x, z).
		/// </summary>
		public RoomCoordinates ConvertPositionToRoomCoordinatesRounded(Vector2 position)
		{
			return new RoomCoordinates { x = Mathf.RoundToInt(position.x), y = Mathf.RoundToInt(position.y) };
		}

		public RoomCoordinates ConvertPositionToRoomCoordinatesRounded(Vector3 position)
		{
			return new RoomCoordinates { x = Mathf.RoundToInt(position.x), y = Mathf.RoundToInt(position.z) };
		}
	}
}

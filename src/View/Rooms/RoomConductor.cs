/*
 * Plain holder tying a room's GameObject to its coordinate mapper and setup info; actors keep one
 * as the room they are in.
 */
using UnityEngine;

namespace View.Rooms
{
	public class RoomConductor
	{
		public GameObject roomObject { get; set; }
		public RoomCoordsMapper coordsMapper { get; set; }
		public RoomSetupDataInfo roomSetupDataInfo { get; set; }
	}
}

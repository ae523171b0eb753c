/*
 * Where equipment sits: a room position and a heading.
 */
namespace Data.Room
{
	public class EquipmentPlacement
	{
		public int heading { get; set; }
		public RoomCoordinates position { get; set; }
	}
}

/*
 * Holds only the name of a room's setup, as a settable property.
 */
namespace View.Rooms
{
	public class RoomSetupDataInfo
	{
		public string name { get; set; }
	}
}

namespace Data.Room
{
	public struct RoomCoordinates
	{
		public int x { get; set; }
		public int y { get; set; }

		public RoomCoordinates GetOrientedSize(int heading)
		{
			throw new System.NotImplementedException();
		}
	}
}

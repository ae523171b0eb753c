namespace Data.Room
{
	public struct RoomCoordinates
	{
		public int x { get; set; }
		public int y { get; set; }

		public RoomCoordinates(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Headings 1 and 3 turn the size a quarter, swapping its sides.
		/// </summary>
		public RoomCoordinates GetOrientedSize(int heading)
		{
			return heading % 2 == 0 ? this : new RoomCoordinates(y, x);
		}
	}
}

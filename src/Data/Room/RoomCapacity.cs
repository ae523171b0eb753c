using System.Linq;

namespace Data.Room
{
	/// <summary>
	/// Style of the club: equipment and decor give normal points, the club's size adds its own;
	/// the style level (from the total) sets how many visitors the club takes.
	/// </summary>
	public class RoomCapacity
	{
		private readonly System.Func<string, int> equipmentStyle, sizeStyle;

		public RoomCapacity(System.Func<string, int> equipmentStyle, System.Func<string, int> sizeStyle)
		{
			this.equipmentStyle = equipmentStyle;
			this.sizeStyle = sizeStyle;
		}

		private static DataTables.ClubData club { get { return DataTables.instance.club; } }

		public int GetTotalStylePoints(string roomName)
		{
			return GetNormalStylePoints(roomName) + sizeStyle(roomName);
		}

		public int GetNormalStylePoints(string roomName)
		{
			return equipmentStyle(roomName) + club.decors * club.decorStyle;
		}

		public int GetNormalStylePointsMax(string roomName)
		{
			return club.normalStyleMax;
		}

		public int GetStyleLevel(int totalStylePoints)
		{
			return System.Math.Max(1, DataTables.instance.styleLevels.Count(l => l.points <= totalStylePoints));
		}

		public int GetStyleCapacity(string roomName)
		{
			return DataTables.instance.styleLevels[GetStyleLevel(GetTotalStylePoints(roomName)) - 1].capacity;
		}

		public int GetFirstExpandLevel(string roomName)
		{
			return club.firstExpandLevel;
		}

		/// <summary>
		/// The first style level that takes one visitor more than now; -1 when none does.
		/// </summary>
		public int GetStyleLevelForNextVisitor(int totalStylePoints, string roomName)
		{
			var levels = DataTables.instance.styleLevels;
			int capacity = levels[GetStyleLevel(totalStylePoints) - 1].capacity;
			for (int i = 0; i < levels.Length; i++)
				if (levels[i].capacity > capacity)
					return i + 1;
			return -1;
		}
	}
}

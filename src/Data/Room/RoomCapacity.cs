namespace Data.Room
{
	public class RoomCapacity
	{
		public int GetTotalStylePoints(string roomName)
		{
			throw new System.NotImplementedException();
		}

		public int GetNormalStylePoints(string roomName)
		{
			throw new System.NotImplementedException();
		}

		public int GetNormalStylePointsMax(string roomName)
		{
			throw new System.NotImplementedException();
		}

		public int GetStyleLevel(int totalStylePoints)
		{
			throw new System.NotImplementedException();
		}

		public int GetStyleCapacity(string roomName)
		{
			throw new System.NotImplementedException();
		}

		public int GetFirstExpandLevel(string roomName)
		{
			throw new System.NotImplementedException();
		}

		public int GetStyleLevelForNextVisitor(int totalStylePoints, string roomName)
		{
			throw new System.NotImplementedException();
		}
	}
}

namespace Core
{
	public static class DynamicPrice
	{
		public static int GetSkipCost(double totalSeconds)
		{
			throw new System.NotImplementedException();
		}

		public static int GetSkipCostNoFree(double totalSeconds)
		{
			throw new System.NotImplementedException();
		}
	}
}

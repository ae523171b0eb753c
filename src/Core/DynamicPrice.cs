namespace Core
{
	/// <summary>
	/// Skip prices: one coin for every started half minute left; GetSkipCost is free for the last ten seconds.
	/// </summary>
	public static class DynamicPrice
	{
		public const double FreeSeconds = 10;

		public static int GetSkipCost(double totalSeconds)
		{
			return totalSeconds <= FreeSeconds ? 0 : GetSkipCostNoFree(totalSeconds);
		}

		public static int GetSkipCostNoFree(double totalSeconds)
		{
			return System.Math.Max(1, (int)System.Math.Ceiling(totalSeconds / 30));
		}
	}
}

/*
 * Holds MoneyInfo, a reason and details pair of strings fixed at construction.
 */
namespace Core.Analytics
{
	public static class Analytics
	{
		public class MoneyInfo
		{
			public string reason { get; private set; }
			public string details { get; private set; }

			public MoneyInfo(string reason, string details)
			{
				this.reason = reason;
				this.details = details;
			}
		}
	}
}

/*
 * The outcome of a feature check; canUse is true only for CanUse, so LockedNeededLevel reads as
 * false.
 */
namespace Logic
{
	public class CanUseFeatureResult
	{
		public enum ResultType
		{
			LockedNeededLevel,
			CanUse
		}

		public ResultType result { get; private set; }
		public bool canUse { get { return result == ResultType.CanUse; } }

		public CanUseFeatureResult(ResultType result)
		{
			this.result = result;
		}
	}
}

/*
 * What the facades need from the player profile: the level, platinum, level-up notices, and money
 * spending that reports whether it succeeded.
 */
using Core.Analytics;

namespace Logic.PlayerProfile
{
	public interface IPlayerProfile
	{
		int level { get; }
		int platinum { get; }
		event System.Action<int> onLevelUp;
		bool SpendMoney(int value, Analytics.MoneyInfo info);
	}
}

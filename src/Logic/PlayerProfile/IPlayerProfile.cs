using Core.Analytics;

namespace Logic.PlayerProfile
{
	public interface IPlayerProfile
	{
		int level { get; }
		int experience { get; }
		int money { get; }
		int platinum { get; }
		event System.Action<int> onLevelUp;
		void AddMoney(int value, Analytics.MoneyInfo info);
		bool SpendMoney(int value, Analytics.MoneyInfo info);
		void AddExperience(int value);
	}
}

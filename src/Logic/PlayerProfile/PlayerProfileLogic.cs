/*
 * The player's level, experience, money and platinum, starting from the data table. Spending is
 * refused above the balance, and experience raises the level as many times as it covers.
 */
using Core.Analytics;
using Data;
using UnityEngine;

namespace Logic.PlayerProfile
{
	public class PlayerProfileLogic : IPlayerProfile
	{
		public int level { get; set; } = DataTables.instance.startLevel;
		public int experience { get; private set; }
		public int money { get; set; } = DataTables.instance.startMoney;
		public int platinum { get; set; } = DataTables.instance.startPlatinum;
		public event System.Action<int> onLevelUp;

		public void AddMoney(int value, Analytics.MoneyInfo info)
		{
			money += value;
		}

		public bool SpendMoney(int value, Analytics.MoneyInfo info)
		{
			// A refusal logs a warning and leaves money unchanged.
			if (value > money)
			{
				Debug.LogWarningFormat("Not enough money for {0}: {1} > {2}", info != null ? info.reason : "", value, money);
				return false;
			}
			money -= value;
			return true;
		}

		/// <summary>
		/// Each level takes playerLevelXp times the level in experience.
		/// </summary>
		public void AddExperience(int value)
		{
			experience += value;
			// Loops so that one large gain can give several levels, with onLevelUp fired for each;
			// e.g. with playerLevelXp 100 at level 1, adding 350 spends 100 for level 2 and 200
			// for level 3, leaving 50.
			while (experience >= level * DataTables.instance.playerLevelXp)
			{
				experience -= level * DataTables.instance.playerLevelXp;
				level++;
				onLevelUp?.Invoke(level);
			}
		}
	}
}

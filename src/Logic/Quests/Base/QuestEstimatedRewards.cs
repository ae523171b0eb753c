/*
 * Copies a quest reward's money and experience and whether it turns the visitor into a sportsman,
 * and prints them as a short summary.
 */
using Data.Quests;

namespace Logic.Quests.Base
{
	public class QuestEstimatedRewards
	{
		public int money { get; set; }
		public int experience { get; set; }
		public bool becameSportsman { get; set; }

		public QuestEstimatedRewards(QuestReward reward)
		{
			money = reward.money;
			experience = reward.experience;
			becameSportsman = reward.rewardType == QuestRewardType.BecameSportsmen;
		}

		public override string ToString()
		{
			// e.g. money 50, experience 10 and a sportsman reward give "50 coins, 10 xp,
			// sportsman".
			return money + " coins, " + experience + " xp" + (becameSportsman ? ", sportsman" : "");
		}
	}
}

/*
 * A quest reward: its type plus money and experience amounts.
 */
namespace Data.Quests
{
	public class QuestReward
	{
		public QuestRewardType rewardType { get; set; }
		public int money { get; set; }
		public int experience { get; set; }
	}
}

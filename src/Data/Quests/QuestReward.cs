namespace Data.Quests
{
	public class QuestReward
	{
		public QuestRewardType rewardType { get; set; }
	}
}

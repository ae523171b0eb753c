using Data.Quests;

namespace Logic.Quests.Base
{
	public class QuestEstimatedRewards
	{
		public QuestEstimatedRewards(QuestReward reward)
		{
			throw new System.NotImplementedException();
		}
	}
}

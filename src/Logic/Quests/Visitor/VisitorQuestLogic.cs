using System;
using Data;
using Data.Estate.Info;
using Data.Quests;
using Logic.Quests.Base;

namespace Logic.Quests.Visitor
{
	public class VisitorQuestLogic
	{
		public int visitorId { get { throw new System.NotImplementedException(); } }
		public string visitorName { get { throw new System.NotImplementedException(); } }
		public bool completed { get { throw new System.NotImplementedException(); } }
		public int trainerLevel { get { throw new System.NotImplementedException(); } }
		public object timer { get { throw new System.NotImplementedException(); } }
		public TimeSpan refreshTime { get { throw new System.NotImplementedException(); } }
		public int objectivesCount { get { throw new System.NotImplementedException(); } }
		public int objectivesCompleted { get { throw new System.NotImplementedException(); } }
		public VisitorQuestObjectiveLogic[] objectives { get { throw new System.NotImplementedException(); } }
		public QuestReward reward { get { throw new System.NotImplementedException(); } }
		public int iterationsGoal { get { throw new System.NotImplementedException(); } }
		public int iterationsDone { get { throw new System.NotImplementedException(); } }

		public Cost PriceToSkip()
		{
			throw new System.NotImplementedException();
		}

		public void OnTrySkipQuest()
		{
			throw new System.NotImplementedException();
		}

		public QuestEstimatedRewards CalculateEstimatedRewards(IEquipmentInfo equipmentInfo)
		{
			throw new System.NotImplementedException();
		}
	}
}

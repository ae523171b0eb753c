namespace Data.Quests.Visitor
{
	public class VisitorQuestObjectiveData
	{
		public VisitorQuestType type { get; set; }
		public Exercise exercise { get; set; }
		public ExersiseType exerciseType { get; set; }
		public int iterationsGoal { get; set; }
		public int iterationsDone { get; set; }
	}
}

/*
 * A visitor quest objective aimed either at one exercise or at one stat area, with a goal count
 * and a progress count.
 */
namespace Data.Quests.Visitor
{
	public class VisitorQuestObjectiveData
	{
		public VisitorQuestType type { get; set; }
		public Exercise exercise { get; set; }
		public ExersiseType exerciseType { get; set; }
		public int iterationsGoal { get; set; }
		public int iterationsDone { get; set; }

		public int StatOf(Exercise e)
		{
			// Any type other than Arms, Legs or Cardio reads torso; e.stats must be non-null.
			switch (exerciseType)
			{
			case ExersiseType.Arms: return e.stats.arms;
			case ExersiseType.Legs: return e.stats.legs;
			case ExersiseType.Cardio: return e.stats.cardio;
			default: return e.stats.torso;
			}
		}
	}
}

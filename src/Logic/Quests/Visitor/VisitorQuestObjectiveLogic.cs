/*
 * Wraps one objective's data and exposes its type, its target and a progress text such as "1/2".
 * The objective counts as done once iterationsDone reaches iterationsGoal.
 */
using Data;
using Data.Quests.Visitor;

namespace Logic.Quests.Visitor
{
	public class VisitorQuestObjectiveLogic
	{
		public VisitorQuestObjectiveData data { get; private set; }

		public VisitorQuestObjectiveLogic(VisitorQuestObjectiveData data)
		{
			this.data = data;
		}

		public VisitorQuestData.ObjectiveType type { get { return data.type == VisitorQuestType.Exercise ? VisitorQuestData.ObjectiveType.Exercise : VisitorQuestData.ObjectiveType.Stats; } }
		public Exercise exercise { get { return data.exercise; } }
		public ExersiseType exerciseType { get { return data.exerciseType; } }
		public string progress { get { return data.iterationsDone + "/" + data.iterationsGoal; } }
		public bool completed { get { return data.iterationsDone >= data.iterationsGoal; } }

		internal void Add(int value)
		{
			// Clamped at the goal: with goal 5 and 4 done, adding 3 gives 5.
			data.iterationsDone = System.Math.Min(data.iterationsGoal, data.iterationsDone + value);
		}
	}
}

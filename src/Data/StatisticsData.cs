using System.Collections.Generic;
using Data.Quests;

namespace Data
{
	public class StatisticsData
	{
		public class ExercisesStat
		{
			public void Add(int exerciseId, int estateTypeId, int tier)
			{
				throw new System.NotImplementedException();
			}
		}

		/// <summary>
		/// Not a Dictionary: Add is called again for a type already recorded.
		/// </summary>
		public class StatsStat
		{
			public void Add(ExersiseType type, int value)
			{
				throw new System.NotImplementedException();
			}
		}

		public List<QuestType> quests { get; } = new List<QuestType>();
		public StatsStat stats { get; } = new StatsStat();
		public ExercisesStat exercises { get; } = new ExercisesStat();
	}
}

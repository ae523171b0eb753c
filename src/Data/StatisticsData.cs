/*
 * Running counters: quest types in the order they were added, totals per stat area, and exercise
 * counts keyed by exercise, estate type and tier.
 */
using System.Collections.Generic;
using Data.Quests;

namespace Data
{
	public class StatisticsData
	{
		public class ExercisesStat
		{
			public Dictionary<(int exerciseId, int estateTypeId, int tier), int> counts { get; } = new Dictionary<(int, int, int), int>();

			public void Add(int exerciseId, int estateTypeId, int tier)
			{
				var key = (exerciseId, estateTypeId, tier);
				// A missing key leaves n at 0, so the first Add stores 1 and the next one stores
				// 2.
				counts.TryGetValue(key, out int n);
				counts[key] = n + 1;
			}
		}

		/// <summary>
		/// Not a Dictionary: Add is called again for a type already recorded.
		/// </summary>
		public class StatsStat
		{
			public int[] totals { get; } = new int[4];

			public void Add(ExersiseType type, int value)
			{
				// Indexed by enum value, so Cardio adds into totals[2]; the four slots match the
				// four ExersiseType members.
				totals[(int)type] += value;
			}
		}

		public List<QuestType> quests { get; } = new List<QuestType>();
		public StatsStat stats { get; } = new StatsStat();
		public ExercisesStat exercises { get; } = new ExercisesStat();
	}
}

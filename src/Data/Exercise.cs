/*
 * An exercise row from tables.json; interruptType is read by name, such as "ForFree", and stats
 * holds per-area values.
 */
namespace Data
{
	public class Exercise
	{
		public enum InterruptType
		{
			Uninterruptable,
			ForBucks,
			ForBucksNoFree,
			ForFree
		}

		public int id { get; set; }
		public int tier { get; set; }
		public int icon { get; set; }
		public int duration { get; set; }
		public InterruptType interruptType { get; set; }
		public ExerciseStats stats { get; set; }
	}
}

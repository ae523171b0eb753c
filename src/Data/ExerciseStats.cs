/*
 * Four stat values per exercise; VisitorQuestObjectiveData.StatOf picks one by ExersiseType.
 */
namespace Data
{
	public class ExerciseStats
	{
		public int arms { get; set; }
		public int legs { get; set; }
		public int cardio { get; set; }
		public int torso { get; set; }
	}
}

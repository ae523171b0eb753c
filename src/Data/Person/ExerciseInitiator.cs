/*
 * Values naming who starts an exercise.
 */
namespace Data.Person
{
	public enum ExerciseInitiator
	{
		Player,
		Auto,
		DebugAutoPlay,
		Trainer
	}
}

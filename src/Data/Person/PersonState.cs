/*
 * States a person can be in; IPersonInfo.state holds one of them.
 */
namespace Data.Person
{
	public enum PersonState
	{
		Idle,
		Entering,
		Leaving,
		ExerciseComplete,
		WorkoutPending,
		Workout,
		InQueue,
		Sentenced,
		Refused,
		Free
	}
}

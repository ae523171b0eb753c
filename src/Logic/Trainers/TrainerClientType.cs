/*
 * Four states of a trainer's client: Locked, Empty, InProgress, Done.
 */
namespace Logic.Trainers
{
	public enum TrainerClientType
	{
		Locked,
		Empty,
		InProgress,
		Done
	}
}

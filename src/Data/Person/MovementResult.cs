/*
 * The outcomes a movement can end with.
 */
namespace Data.Person
{
	public enum MovementResult
	{
		Complete,
		Failed,
		Stopped,
		Stuck,
		UpdatedDestination
	}
}

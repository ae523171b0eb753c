/*
 * Walking animation choices: Auto, or one of three named gaits.
 */
namespace Data.Person
{
	public enum AnimationWalking
	{
		Auto,
		Walking,
		WalkingFast,
		Running
	}
}

/*
 * Read-only movement settings: a MovementMode, a priority offset and an animation-blending flag.
 */
namespace Data.Person
{
	public interface IMovementSettingsInfo
	{
		MovementMode mode { get; }
		int priorityDelta { get; }
		bool blendAnimations { get; }
	}
}

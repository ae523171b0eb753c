/*
 * Three movement modes; IMovementSettingsInfo.mode holds one of them.
 */
namespace Data.Person
{
	public enum MovementMode
	{
		Walking,
		WalkingFast,
		Running
	}
}

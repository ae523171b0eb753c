/*
 * Delegate type that reports a character actor's id with its room-local position and yaw.
 */
using Data.Room;

namespace View.Actors
{
	public delegate void CharacterActorPositionUpdated(int id, RoomCoordinates roomLocalPosition, float roomLocalYaw);
}

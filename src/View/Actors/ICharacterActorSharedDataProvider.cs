/*
 * Shared services for character actors: turning a destination into a world position, with the bool
 * telling whether that worked, and fetching a cursor object.
 */
using UnityEngine;
using Data.Room;

namespace View.Actors
{
	public interface ICharacterActorSharedDataProvider
	{
		bool GetWorldPositionForDestination(ICharacterActor actor, CharacterDestination destination, out Vector3 worldPosition);
		GameObject GetCursorObject(CharacterCursorType type);
	}
}

/*
 * An enum with no members, used as the key when the shared data provider is asked for a cursor
 * object.
 */
namespace View.Actors
{
	public enum CharacterCursorType
	{
	}
}

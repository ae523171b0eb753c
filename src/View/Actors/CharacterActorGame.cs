namespace View.Actors
{
	/// <summary>
	/// The character actor of the scene's actor prefab.
	/// </summary>
	public class CharacterActorGame : CharacterActor
	{
	}
}

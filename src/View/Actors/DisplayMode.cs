/*
 * Display modes an actor can take; Actor starts in Normal and stores whatever Init or
 * SetDisplayMode passes.
 */
namespace View.Actors
{
	public enum DisplayMode
	{
		Normal,
		ShowActorAndOverheadUI
	}
}

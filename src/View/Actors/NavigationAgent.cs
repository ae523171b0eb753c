/*
 * An empty class with no members or behaviour of its own.
 */
namespace View.Actors
{
	public class NavigationAgent
	{
	}
}

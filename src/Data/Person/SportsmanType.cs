/*
 * An enum with no declared members, so only its default zero value exists.
 */
namespace Data.Person
{
	public enum SportsmanType
	{
	}
}

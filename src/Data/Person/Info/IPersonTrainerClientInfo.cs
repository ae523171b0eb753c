/*
 * A trainer client view: a visitor view with no members of its own.
 */
namespace Data.Person.Info
{
	public interface IPersonTrainerClientInfo : IPersonVisitorInfo
	{
	}
}

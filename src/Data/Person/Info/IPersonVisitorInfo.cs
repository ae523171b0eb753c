/*
 * A visitor view that declares no members beyond IPersonInfo; trainer clients extend it.
 */
namespace Data.Person.Info
{
	public interface IPersonVisitorInfo : IPersonInfo
	{
	}
}

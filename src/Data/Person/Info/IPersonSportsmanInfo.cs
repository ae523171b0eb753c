/*
 * A sportsman view that declares no members beyond IPersonInfo.
 */
namespace Data.Person.Info
{
	public interface IPersonSportsmanInfo : IPersonInfo
	{
	}
}

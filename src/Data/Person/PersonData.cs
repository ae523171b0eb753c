/*
 * Declares InvalidId, with value -1, as the person id constant.
 */
namespace Data.Person
{
	public class PersonData
	{
		public const int InvalidId = -1;
	}
}

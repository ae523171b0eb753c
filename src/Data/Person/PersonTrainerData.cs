/*
 * Holds an array of client ids.
 */
namespace Data.Person
{
	public class PersonTrainerData
	{
		public int[] clientIds { get; set; }
	}
}

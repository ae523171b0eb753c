/*
 * A row of DataTables.estateTypes read from JSON; exercises holds exercise ids.
 */
namespace Data.Estate
{
	public class EstateType
	{
		public int id { get; set; }
		public string locNameId { get; set; }
		public int trainerLevel { get; set; }
		public int style { get; set; }
		public int bonus { get; set; }
		public int[] exercises { get; set; }
	}
}

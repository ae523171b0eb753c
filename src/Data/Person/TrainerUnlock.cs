/*
 * A row of DataTables.trainerUnlocks: level, price currency type read by name, and hire price.
 */
namespace Data.Person
{
	public class TrainerUnlock
	{
		public int level { get; set; }
		public Cost.CostType price_type { get; set; }
		public int hirePrice { get; set; }
	}
}

/*
 * A trainer name row; DataTables.trainerNames maps integer keys to these rows.
 */
namespace Data
{
	public class TrainerName
	{
		public string name { get; set; }
	}
}

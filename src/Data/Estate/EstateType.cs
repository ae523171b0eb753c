namespace Data.Estate
{
	public class EstateType
	{
		public int id { get; set; }
		public string locNameId { get; set; }
	}
}

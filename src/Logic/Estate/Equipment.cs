using Data.Estate;

namespace Logic.Estate
{
	public class Equipment
	{
		public EstateType estateType { get; set; }
	}
}

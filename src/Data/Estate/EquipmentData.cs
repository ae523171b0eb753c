/*
 * Declares InvalidId, with value -1, as the equipment id constant.
 */
namespace Data.Estate
{
	public class EquipmentData
	{
		public const int InvalidId = -1;
	}
}

/*
 * An empty interface that Logic.Estate.Equipment implements.
 */
namespace Data.Estate.Info
{
	public interface IEquipmentInfo
	{
	}
}

/*
 * A placed equipment item with an id, a placement, an estate type, and an internal user person
 * reference.
 */
using Data.Estate;

namespace Logic.Estate
{
	public class Equipment : Data.Estate.Info.IEquipmentInfo
	{
		public int id { get; set; }
		public Data.Room.EquipmentPlacement placement { get; set; }
		public EstateType estateType { get; set; }
		internal Logic.Persons.Person user;
	}
}

using System.Linq;
using Data;
using Data.Estate;

namespace Logic
{
	public class ShopUltimateLogic
	{
		/// <summary>
		/// The equipment kind with the highest trainer level not above trainerLevel (else the first kind).
		/// </summary>
		public EstateType BestEquipmentForTrainerLevel(int trainerLevel)
		{
			var types = DataTables.instance.estateTypes;
			return types.Where(t => t.trainerLevel <= trainerLevel).OrderByDescending(t => t.trainerLevel).FirstOrDefault() ?? types[0];
		}
	}
}

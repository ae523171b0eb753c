using Data.Estate;

namespace Logic
{
	public class ShopUltimateLogic
	{
		public EstateType BestEquipmentForTrainerLevel(int trainerLevel)
		{
			throw new System.NotImplementedException();
		}
	}
}

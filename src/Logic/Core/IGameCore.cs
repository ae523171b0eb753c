using Logic.Persons;
using Logic.Quests;

namespace Logic.Core
{
	public interface IGameCore
	{
		IPersonManager personManager { get; }
		QuestsManager quests { get; }
		ShopUltimateLogic shopUltimate { get; }
	}
}

/*
 * What subsystems see of the core: its managers and logic objects, with persons and profile
 * exposed through their interfaces. Statistics is not exposed.
 */
using Logic.Persons;
using Logic.Persons.Facade;
using Logic.PlayerProfile;
using Logic.Quests;
using Logic.Rooms;

namespace Logic.Core
{
	public interface IGameCore
	{
		IPersonManager personManager { get; }
		QuestsManager quests { get; }
		ShopUltimateLogic shopUltimate { get; }
		IPlayerProfile playerProfile { get; }
		RoomsLogic rooms { get; }
		LogicStorage storage { get; }
		SportsmenLogic sportsmen { get; }
	}
}

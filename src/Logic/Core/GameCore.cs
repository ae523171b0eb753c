/*
 * Creates and owns the logic subsystems and passes itself to those that need the others. It links
 * statistics to the profile so that each finished exercise grants experience. Tick advances quests
 * first and then persons, and Destroy hands cleanup to statistics.
 */
using Logic.Persons;
using Logic.Persons.Facade;
using Logic.PlayerProfile;
using Logic.Quests;
using Logic.Rooms;
using Logic.Statistics;

namespace Logic.Core
{
	public class GameCore : IGameCore
	{
		public PersonManager persons { get; private set; }
		public IPersonManager personManager { get { return persons; } }
		public QuestsManager quests { get; private set; }
		public ShopUltimateLogic shopUltimate { get; private set; }
		public PlayerProfileLogic profile { get; private set; }
		public IPlayerProfile playerProfile { get { return profile; } }
		public RoomsLogic rooms { get; private set; }
		public LogicStorage storage { get; private set; }
		public SportsmenLogic sportsmen { get; private set; }
		public StatisticsLogic statistics { get; private set; }

		public GameCore()
		{
			profile = new PlayerProfileLogic();
			rooms = new RoomsLogic();
			shopUltimate = new ShopUltimateLogic();
			// Construction order decides which properties are already filled when a constructor
			// receives this. Quests is built last, so every other subsystem exists by then.
			storage = new LogicStorage(this);
			persons = new PersonManager(this);
			sportsmen = new SportsmenLogic(this);
			statistics = new StatisticsLogic(this);
			quests = new QuestsManager(this);

			// The player earns experience from every recorded exercise.
			statistics.OnStatisticsUpdated_EndExercise += (equipment, exercise) => profile.AddExperience(exercise.tier);
		}

		public void Tick()
		{
			quests.Tick();
			persons.Tick();
		}

		public void Destroy()
		{
			statistics.Destroy();
		}
	}
}

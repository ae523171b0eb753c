/*
 * Tick keeps one visitor quest per style-capacity slot, adding quests whose visitor arrives after
 * the data's arrival delay. Arrive generates each quest from the club's exercises and creates its
 * visitor. While PersonManager.EndExercise sends its event, exercisingVisitor names that visitor,
 * and the statistics callbacks registered in the constructor pass exercise and stat progress to
 * its quest. Claim pays out or converts a visitor whose quest is complete, and Kick drops the
 * quest and sends the visitor away.
 */
using System.Collections.Generic;
using System.Linq;
using Core;
using Data;
using Data.Quests;
using Logic.Core;
using Logic.Persons;
using Logic.Quests.Juicer;
using Logic.Quests.Tutorial;
using Logic.Quests.Visitor;

namespace Logic.Quests
{
	/// <summary>
	/// The visitor quest slots (up to the club's style capacity), juice quests and the tutorial.
	/// Objectives progress from the statistics' records of the visitor whose exercise is ending.
	/// </summary>
	public class QuestsManager
	{
		private readonly GameCore core;

		public TutorialManager tutorial { get; } = new TutorialManager();
		public List<VisitorQuestLogic> visitorQuests { get; } = new List<VisitorQuestLogic>();
		public Dictionary<int, JuiceQuestLogic> juiceQuests { get; } = new Dictionary<int, JuiceQuestLogic>();
		/// <summary>
		/// Not null only while CharacterFinishingExerciseEvent is being sent.
		/// </summary>
		internal PersonVisitor exercisingVisitor;
		public event System.Action onVisitorQuestsUpdated;

		public QuestsManager(GameCore core)
		{
			this.core = core;
			// The ?. chains make these callbacks do nothing outside that window or for a visitor
			// without a quest.
			core.statistics.OnStatisticsUpdated_EndExercise += (equipment, exercise) => exercisingVisitor?.visitorQuest?.OnExercise(exercise);
			core.statistics.OnStatisticsUpdated_StatsUp += (type, value) => exercisingVisitor?.visitorQuest?.OnStat(type, value);
			// Drops every closed quest whenever the statistics report a completed quest, whatever
			// its type.
			core.statistics.OnStatisticsUpdated_QuestCompleted += type => visitorQuests.RemoveAll(q => q.closed);
		}

		public void Tick()
		{
			int capacity = core.rooms.capacity.GetStyleCapacity(core.rooms.clubName), count = visitorQuests.Count;
			// The list only grows here: a lower capacity leaves existing quests in place. Quests
			// added in the same Tick share one arrival time.
			while (visitorQuests.Count < capacity)
				visitorQuests.Add(new VisitorQuestLogic(this, GameTime.now.AddSeconds(DataTables.instance.club.arrivalSeconds)));
			// Listeners hear of it only when quests were added.
			if (visitorQuests.Count != count)
				onVisitorQuestsUpdated?.Invoke();

			// Arrive clears the timer, so each quest's visitor arrives only once.
			foreach (var q in visitorQuests.ToArray())
				if (q.timer.HasValue && GameTime.now >= q.timer.Value)
					Arrive(q);
		}

		private void Arrive(VisitorQuestLogic quest)
		{
			quest.timer = null;
			// The same list as LogicCharacterManager.GetClubExercises: each exercise offered by
			// any equipment, once.
			quest.Generate(core.rooms.equipment.SelectMany(e => e.estateType.exercises).Distinct().Select(DataTables.instance.GetExercise).ToArray());
			var visitor = core.persons.CreateVisitor(quest);
			quest.visitorId = visitor.id;
			quest.visitorName = visitor.name;
			onVisitorQuestsUpdated?.Invoke();
		}

		internal void SkipTimer(VisitorQuestLogic quest)
		{
			// Only a quest still waiting can be skipped, and only when its skip price is paid; the
			// visitor then arrives at once.
			if (quest.timer.HasValue && core.profile.SpendMoney(quest.PriceToSkip().value, new global::Core.Analytics.Analytics.MoneyInfo("SkipVisitorTimer", "")))
				Arrive(quest);
		}

		public VisitorQuestLogic GetVisitorQuest(int visitorId)
		{
			// Quests still waiting have no visitor yet, so they are excluded.
			return visitorQuests.FirstOrDefault(q => q.visitorId == visitorId && !q.timer.HasValue);
		}

		/// <summary>
		/// Pays a completed quest: money (with the equipment and trainer bonuses) and experience, the
		/// visitor then leaves; or the visitor becomes a sportsman when there is room for one.
		/// </summary>
		public bool Claim(PersonVisitor visitor)
		{
			var quest = visitor.visitorQuest;
			if (quest == null || !quest.completed || quest.closed)
				return false;

			var client = visitor as PersonTrainerClient;
			if (quest.reward.rewardType == QuestRewardType.BecameSportsmen)
			{
				// With no room for another sportsman the claim fails and the quest stays open.
				if (!core.sportsmen.CanAdd())
					return false;
				// The client leaves its trainer's slot before its object is replaced.
				if (client != null)
					client.trainer.RemoveClient(client.id);
				// The sportsman takes over the visitor's id; this path pays no money or item and
				// nobody leaves.
				var sportsman = core.persons.Replace(visitor, new PersonSportsman());
				Logic.Persons.Events.CharacterBirthEvent.Send(sportsman, false, new Data.Room.CharacterDestination());
			}
			else
			{
				// e.g. reward 100, equipment bonus 15 and trainer coinsBonus 10 give 125.
				int money = quest.reward.money + quest.bonus + (client != null ? client.trainer.coinsBonus : 0);
				core.profile.AddMoney(money, new global::Core.Analytics.Analytics.MoneyInfo("VisitorQuest", visitor.name));
				var items = DataTables.instance.storage.items;
				// One unit of a random item type, any index in the table; when storage is full
				// AddResource adds nothing and the claim still succeeds.
				core.storage.AddResource(items[UnityEngine.Random.Range(0, items.Length)].id, 1);
				core.persons.Leave(visitor);
			}
			// Experience is given on both paths.
			core.profile.AddExperience(quest.reward.experience);
			quest.closed = true;
			core.statistics.OnQuestCompleted(QuestType.Visitor);
			onVisitorQuestsUpdated?.Invoke();
			return true;
		}

		public void Kick(PersonVisitor visitor)
		{
			var quest = visitor.visitorQuest;
			if (quest != null)
			{
				// The quest leaves the list at once, so its slot is refilled at the next Tick.
				quest.closed = true;
				visitorQuests.Remove(quest);
			}
			// Leave gives back any booked equipment and frees the trainer slot of a client.
			core.persons.Leave(visitor);
			onVisitorQuestsUpdated?.Invoke();
		}
	}
}

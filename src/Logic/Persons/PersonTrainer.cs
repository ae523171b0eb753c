/*
 * Trainer person with a level, experience and a fixed set of client slots. Level data comes from
 * the trainerLevels table, indexed by level minus one. The number of slots is the largest client
 * count of any level, and a lock test compares each slot with the current level's clientsMax.
 * AddExperience only accumulates after trainer-led exercises, while LevelUp is a separate call
 * that spends the experience needed. AssignClient turns a visitor into a PersonTrainerClient in
 * the first empty slot through PersonManager.Replace.
 */
using System.Linq;
using Data;
using Data.Person;
using Data.Person.Info;
using Logic.Trainers;
using UnityEngine;

namespace Logic.Persons
{
	public class PersonTrainer : Person, IPersonTrainerInfo
	{
		public int level { get; set; }
		public int experience { get; set; }
		public TrainingClientLogic[] clients { get; set; }
		public bool needToUpdateOverheadUI { get; set; }

		/// <summary>
		/// Set by PersonManager.CreateTrainer; AssignClient refuses while it is null.
		/// </summary>
		internal PersonManager manager;
		private readonly PersonTrainerData data = new PersonTrainerData();

		private static DataTables.TrainerLevel[] levels { get { return DataTables.instance.trainerLevels; } }
		/// <summary>
		/// Experience needed to leave the current level; level 1 reads entry 0.
		/// </summary>
		private int xpNeeded { get { return levels[level - 1].xp; } }

		public PersonTrainer()
		{
			level = 1;
			// Slots are allocated for the largest count any level gives, so none need adding on
			// level-up; e.g. levels with 1, 2 and 4 clients give 4 slots.
			int slots = levels.Max(l => l.clients);
			data.clientIds = Enumerable.Repeat(PersonData.InvalidId, slots).ToArray();
			clients = new TrainingClientLogic[slots];
			// The lambda reads clientsMax at the time it is called, so it follows the trainer's
			// current level.
			for (int i = 0; i < slots; i++)
				clients[i] = new TrainingClientLogic(data, i, null, idx => idx >= clientsMax, UnlockLevel(i));
		}

		/// <summary>
		/// Shows full when a level-up is available or the level needs no experience; e.g. 3 of 10
		/// gives 0.3.
		/// </summary>
		public float expProgress { get { return canLevelUp || xpNeeded <= 0 ? 1f : (float)experience / xpNeeded; } }
		public string expTxt { get { return experience + "/" + xpNeeded; } }
		public int clientsMax { get { return levels[level - 1].clients; } }
		public int coinsBonus { get { return levels[level - 1].coinsBonus; } }
		/// <summary>
		/// At the last level this stays false however much experience builds up.
		/// </summary>
		public bool canLevelUp { get { return level < levels.Length && experience >= xpNeeded; } }
		public bool canAssign { get { return clients.Any(c => c.state == TrainerClientType.Empty); } }

		public TrainerNextUnlockInfo nextUnlock
		{
			get
			{
				// The first slot whose unlock level is above the trainer's level; when there is
				// none, the no-unlock text is shown.
				var slot = clients.FirstOrDefault(c => c.lvlUnlock > level);
				if (slot == null)
					return new TrainerNextUnlockInfo { text = Loc.Get("trainerNoUnlock") };
				return new TrainerNextUnlockInfo { sprite = new Sprite("clientSlot"), text = Loc.Get("trainerNextUnlock", slot.lvlUnlock) };
			}
		}

		/// <summary>
		/// The level at which client slot idx opens (-1 when no level opens it).
		/// </summary>
		private static int UnlockLevel(int idx)
		{
			// Returns the first (1-based) level that gives more than idx slots; e.g. client counts
			// 1, 2 and 4 give slot 0 level 1, slot 1 level 2, and slots 2 and 3 level 3.
			for (int i = 0; i < levels.Length; i++)
				if (levels[i].clients > idx)
					return i + 1;
			return -1;
		}

		internal void AddExperience(int xp)
		{
			// No level-up happens here, even when enough experience has built up.
			experience += xp;
			Logic.Persons.Events.CharacterExperienceUpdatedEvent.Send(this, xp);
			manager?.Updated(this);
		}

		public void LevelUp()
		{
			if (!canLevelUp)
				return;

			// Leftover experience carries over; e.g. 12 with 10 needed leaves 2 at the next level.
			experience -= xpNeeded;
			level++;
			// LogicCharacterManager forwards this static event as its own CharacterLevelUpEvent.
			Logic.Persons.Events.CharacterLevelUpEvent.Send(this, level);
			manager?.Updated(this);
		}

		public PersonTrainerClient AssignClient(PersonVisitor visitor)
		{
			var slot = clients.FirstOrDefault(c => c.state == TrainerClientType.Empty);
			// Refuses when no slot is empty, the visitor can't take a trainer, its quest asks for
			// a higher trainer level, or the trainer has no manager. canAssignTrainer is checked
			// first, so visitorQuest is not null when it is read.
			if (slot == null || visitor == null || !visitor.canAssignTrainer || visitor.visitorQuest.trainerLevel > level || manager == null)
				return null;

			// Replace keeps the visitor's id, and the client takes over its quest, so the
			// presentation sees the same character.
			var client = manager.Replace(visitor, new PersonTrainerClient { visitorQuest = visitor.visitorQuest, trainer = this });
			slot.client = client;
			// A trainer standing bored becomes Idle once it has a client.
			if (state == PersonState.Refused)
				manager.SetState(this, PersonState.Idle);
			return client;
		}

		public bool IsTrainingClient(int id)
		{
			return clients.Any(c => c.client != null && c.client.id == id);
		}

		internal void RemoveClient(int id)
		{
			// Every slot holding this id is cleared.
			foreach (var c in clients)
				if (c.client != null && c.client.id == id)
					c.client = null;
			// Only an Idle trainer left with no clients turns Refused; a busy trainer is checked
			// by IdleState when it next becomes idle.
			if (state == PersonState.Idle && !clients.Any(c => c.client != null))
				manager.SetState(this, PersonState.Refused);
		}
	}
}

/*
 * Owns every person by id and drives their timed states. Add gives each newcomer an id and puts it
 * in Entering. Each Tick moves Entering and ExerciseComplete persons to idle, WorkoutPending to
 * Workout, Workout to ExerciseComplete and Leaving to removal, then starts trainer-led exercises
 * for idle clients. Equipment is booked and freed by setting its user. Every change goes to the
 * facade through Updated, and changes to the selected person also go out on SetSelectionEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using Data;
using Data.Person;
using Data.Room;
using Logic.Core;
using Logic.Persons.Events;
using Logic.Persons.Facade;
using Logic.Quests.Visitor;
using Random = UnityEngine.Random;

namespace Logic.Persons
{
	/// <summary>
	/// The persons of the club and their timed states: entering, exercising, leaving. The bound
	/// LogicCharacterManager (facade) hands every change on to the presentation.
	/// </summary>
	public class PersonManager : IPersonManager
	{
		/// <summary>
		/// Lengths in seconds of the short timed states; how long an exercise lasts comes from the
		/// exercise data.
		/// </summary>
		public const float EnterSeconds = 2f, PendingSeconds = 1f, CompleteSeconds = 1f, LeaveSeconds = 2f;

		private readonly GameCore core;
		/// <summary>
		/// Cached per trainer index so a trainer slot keeps the same look across calls.
		/// </summary>
		private readonly List<PersonAppearance> trainerAppearances = new List<PersonAppearance>();
		/// <summary>
		/// Ids start at 1 and only grow, so a removed person's id is never reused.
		/// </summary>
		private int nextId = 1;

		public LogicCharacterManager facade;
		public int selectedCharacterId { get; private set; } = PersonData.InvalidId;
		public Dictionary<int, Person> persons { get; } = new Dictionary<int, Person>();

		public PersonManager(GameCore core)
		{
			this.core = core;
		}

		public PersonAppearance GetTrainerAppearance(int trainerIdx)
		{
			// Fills any gap up to the index; e.g. asking for index 2 when only index 0 exists
			// creates indices 1 and 2, each with a fresh random look.
			while (trainerAppearances.Count <= trainerIdx)
				trainerAppearances.Add(NewAppearance());
			return trainerAppearances[trainerIdx];
		}

		public static PersonAppearance NewAppearance()
		{
			// Unity's integer Random.Range leaves out its maximum, so race, mesh and clothes
			// indices are 0 to 2 and the body type is 0 or 1; three body parts are made.
			return new PersonAppearance
			{
				race = Random.Range(0, 3),
				bodyType = (PersonAppearance.BodyType)Random.Range(0, 2),
				visibleMood = PersonAppearance.VisibleMood.Normal,
				bodyParts = Enumerable.Range(0, 3).Select(i => new PersonAppearance.BodyPart { meshIdx = Random.Range(0, 3), clothesIdx = Random.Range(0, 3) }).ToArray()
			};
		}

		private T Add<T>(T person, string name, PersonAppearance appearance) where T : Person
		{
			person.id = nextId++;
			person.name = name;
			person.appearance = appearance;
			person.roomName = core.rooms.clubName;
			// update is false because the facade hasn't been told of the person yet; Created
			// follows below.
			SetState(person, PersonState.Entering, EnterSeconds, false);
			// Stored before the facade and the birth event hear of it, so handlers that look the
			// person up by id find it.
			persons[person.id] = person;
			facade?.Created(person);
			CharacterBirthEvent.Send(person, false, new CharacterDestination());
			return person;
		}

		public PersonVisitor CreateVisitor(VisitorQuestLogic quest)
		{
			// The name reads nextId before Add increments it, so it matches the id; e.g. nextId 5
			// gives "Visitor 5" with id 5.
			return Add(new PersonVisitor { visitorQuest = quest }, "Visitor " + nextId, NewAppearance());
		}

		public PersonTrainer CreateTrainer(string name)
		{
			// The index is the number of trainers already present, so the first trainer gets
			// appearance 0.
			int idx = persons.Values.Count(p => p is PersonTrainer);
			return Add(new PersonTrainer { manager = this }, name, GetTrainerAppearance(idx));
		}

		public PersonSportsman CreateSportsman()
		{
			return Add(new PersonSportsman(), "Sportsman " + nextId, NewAppearance());
		}

		/// <summary>
		/// Puts person in old's place under the same id (a visitor becoming a client or a sportsman).
		/// </summary>
		public T Replace<T>(Person old, T person) where T : Person
		{
			// CopyFrom takes old's id, so this overwrites the dictionary entry and the old object
			// drops out; no Created or Destroyed is sent, only an update.
			person.CopyFrom(old);
			persons[person.id] = person;
			Updated(person);
			return person;
		}

		internal void Updated(Person person)
		{
			facade?.Updated(person.id);
			// The HUD follows the selected person: its selection is announced again, without focus.
			if (person.id == selectedCharacterId)
			{
				facade?.Selection(person.id, true);
				SetSelectionEvent.Send(person, true, false);
			}
		}

		internal void SetState(Person person, PersonState state, float seconds = 0f, bool update = true)
		{
			person.state = state;
			// The deadline is measured from GameTime.now; 0 seconds makes the state due at the
			// next Tick.
			person.stateEnd = GameTime.now.AddSeconds(seconds);
			if (update)
				Updated(person);
		}

		private PersonState IdleState(Person person)
		{
			// A trainer without clients has nobody to train: it stands bored (Refused).
			var trainer = person as PersonTrainer;
			// A non-trainer, or a trainer with at least one assigned client, becomes Idle.
			return trainer != null && !trainer.clients.Any(c => c.client != null) ? PersonState.Refused : PersonState.Idle;
		}

		public void Tick()
		{
			var now = GameTime.now;
			// A snapshot, because Remove changes the dictionary during the loop and would break
			// enumeration otherwise.
			foreach (var person in persons.Values.ToArray())
			{
				switch (person.state)
				{
				case PersonState.Entering:
				case PersonState.ExerciseComplete:
					// Both states end in the idle state that IdleState chooses.
					if (now >= person.stateEnd)
						SetState(person, IdleState(person));
					break;
				case PersonState.WorkoutPending:
					if (now >= person.stateEnd)
						BeginWorkout(person);
					break;
				case PersonState.Workout:
					// Workout ends at exerciseEnd, not stateEnd, because BeginWorkout's SetState
					// sets stateEnd to now. Flags 0 means neither offline flag.
					if (now >= person.exerciseEnd)
						EndExercise(person, 0);
					break;
				case PersonState.Leaving:
					if (now >= person.stateEnd)
						Remove(person);
					break;
				}
			}

			// Runs after the state pass, so a client that just became Idle starts its trainer's
			// next exercise in the same Tick.
			foreach (var trainer in persons.Values.OfType<PersonTrainer>().ToArray())
				foreach (var slot in trainer.clients)
					if (slot.state == Logic.Trainers.TrainerClientType.InProgress && slot.client.state == PersonState.Idle)
						Train(trainer, slot.client);
		}

		private void Train(PersonTrainer trainer, PersonTrainerClient client)
		{
			var objective = client.visitorQuest.currentObjective;
			if (objective == null)
				return;
			// An exercise objective names its exercise directly; any other objective takes the
			// first exercise in the table that fits the trainer's level, raises one of the
			// objective's stats and has free equipment.
			var exercise = objective.type == Data.Quests.Visitor.VisitorQuestType.Exercise ? objective.exercise
				: DataTables.instance.exercises.Where(e => e.tier <= trainer.level && objective.StatOf(e) > 0 && FreeEquipment(e) != null).FirstOrDefault();
			// The tier check also applies to a named exercise; when it fails nothing starts, the
			// client stays idle, and the attempt repeats at every Tick.
			if (exercise != null && exercise.tier <= trainer.level)
				StartExercise(client, exercise, ExerciseInitiator.Trainer);
		}

		private Logic.Estate.Equipment FreeEquipment(Exercise exercise)
		{
			// The first equipment with no user that offers the exercise; null when every such
			// piece is busy.
			return core.rooms.equipment.FirstOrDefault(e => e.user == null && e.estateType.exercises.Contains(exercise.id));
		}

		/// <summary>
		/// Sends an idle person (or one still walking to its equipment) to an exercise; refuses
		/// when no equipment for it is free.
		/// </summary>
		public bool StartExercise(Person person, Exercise exercise, ExerciseInitiator initiator)
		{
			// A pending person can switch. If the booked equipment also offers the new exercise,
			// only the exercise and duration change (initiator and pending deadline stay).
			// Otherwise the booking is dropped and the person becomes Idle before equipment is
			// looked for again.
			if (person.state == PersonState.WorkoutPending)
			{
				if (person.equipment.estateType.exercises.Contains(exercise.id))
				{
					person.exercise = exercise;
					person.duration = TimeSpan.FromSeconds(exercise.duration);
					facade?.SwitchPending(person);
					return true;
				}
				person.equipment.user = null;
				// CancelPending runs while equipment and exercise are still set, because the
				// facade reads them.
				facade?.CancelPending(person);
				person.equipment = null;
				person.exercise = null;
				// No update is sent for this intermediate Idle.
				SetState(person, PersonState.Idle, 0f, false);
			}

			var equipment = FreeEquipment(exercise);
			// A busy person (entering, working out, leaving) is refused too; ExerciseComplete
			// counts as free, so exercises can be chained.
			if (equipment == null || (person.state != PersonState.Idle && person.state != PersonState.ExerciseComplete))
			{
				// Only player requests report a refusal; trainer attempts fail quietly and Tick
				// retries them.
				if (initiator == ExerciseInitiator.Player)
					facade?.Refused(person, equipment, exercise);
				return false;
			}

			// Setting user books the equipment, and FreeEquipment then skips it.
			equipment.user = person;
			person.equipment = equipment;
			person.exercise = exercise;
			person.initiator = initiator;
			person.duration = TimeSpan.FromSeconds(exercise.duration);
			// update is false so that Scheduled reaches listeners before the refreshed person
			// state is sent by Updated.
			SetState(person, PersonState.WorkoutPending, PendingSeconds, false);
			facade?.Scheduled(person);
			Updated(person);
			return true;
		}

		private void BeginWorkout(Person person)
		{
			// The deadline is set here, after the pending second, so the whole duration is spent
			// in Workout; e.g. a 30-second exercise that begins at time t ends at t + 30 s.
			person.exerciseEnd = GameTime.now + person.duration;
			SetState(person, PersonState.Workout);
			facade?.ReadyToSkip(person);
		}

		/// <summary>
		/// Ends the exercise now: frees the equipment, raises CharacterFinishingExerciseEvent (the
		/// statistics, and through them the quests, listen) and gives the trainer its experience.
		/// </summary>
		public void EndExercise(Person person, ExerciseFlags flags)
		{
			// Captured first because the person's fields are cleared below, while the facade, the
			// event and the bonus still need them.
			var equipment = person.equipment;
			var exercise = person.exercise;
			var initiator = person.initiator;
			// The equipment is freed before the event is sent, so listeners already see it as
			// available.
			equipment.user = null;
			SetState(person, PersonState.ExerciseComplete, CompleteSeconds, false);
			facade?.Ended(person, equipment, exercise, initiator, flags);

			var visitor = person as PersonVisitor;
			// Set only while the event is sent: QuestsManager's statistics handlers read it to
			// credit this visitor's quest. Non-visitors set null, so no quest is credited, and
			// finally clears it even if a handler throws.
			core.quests.exercisingVisitor = visitor;
			try
			{
				CharacterFinishingExerciseEvent.Send(person, equipment, exercise, initiator, flags);
			}
			finally
			{
				core.quests.exercisingVisitor = null;
			}
			// Each finished exercise adds the equipment's bonus to the quest's payout, which Claim
			// adds to the money.
			if (visitor != null && visitor.visitorQuest != null)
				visitor.visitorQuest.bonus += equipment.estateType.bonus;

			person.exercise = null;
			person.equipment = null;
			Updated(person);

			var client = person as PersonTrainerClient;
			// Only a trainer-led exercise of a client earns experience: 1 plus the exercise tier,
			// so tier 2 gives 3.
			if (initiator == ExerciseInitiator.Trainer && client != null)
				client.trainer.AddExperience(1 + exercise.tier);
		}

		/// <summary>
		/// Ends the current exercise for its skip price (free while a tutorial runs); false when it
		/// can't be interrupted or paid.
		/// </summary>
		public bool SkipExercise(Person person)
		{
			if (person == null || person.state != PersonState.Workout)
				return false;

			// Seconds left, clamped to 0 when the end has passed but Tick hasn't run yet.
			double left = Math.Max(0, (person.exerciseEnd - GameTime.now).TotalSeconds);
			int cost;
			switch (person.exercise.interruptType)
			{
			case Exercise.InterruptType.Uninterruptable: return false;
			case Exercise.InterruptType.ForBucks: cost = DynamicPrice.GetSkipCost(left); break;
			case Exercise.InterruptType.ForBucksNoFree: cost = DynamicPrice.GetSkipCostNoFree(left); break;
			// Any other interrupt type can be skipped for free.
			default: cost = 0; break;
			}
			if (core.quests.tutorial.isRunning)
				cost = 0;
			// A failed payment leaves the workout running and returns false.
			if (!core.profile.SpendMoney(cost, new global::Core.Analytics.Analytics.MoneyInfo("SkipExercise", person.exercise.id.ToString())))
				return false;

			EndExercise(person, 0);
			return true;
		}

		public void Leave(Person person)
		{
			// A pending or exercising person gives its booked equipment back before leaving.
			if (person.state == PersonState.Workout || person.state == PersonState.WorkoutPending)
			{
				person.equipment.user = null;
				person.equipment = null;
				person.exercise = null;
			}
			var client = person as PersonTrainerClient;
			// Frees the trainer's slot, which can turn the trainer Refused.
			if (client != null)
				client.trainer.RemoveClient(client.id);
			if (selectedCharacterId == person.id)
				Deselect();
			// The person stays in the dictionary until Tick sees LeaveSeconds pass, and then
			// Remove drops it.
			SetState(person, PersonState.Leaving, LeaveSeconds);
		}

		private void Remove(Person person)
		{
			persons.Remove(person.id);
			facade?.Destroyed(person.id);
		}

		public bool Select(int id, bool sendStatic)
		{
			Person person;
			if (!persons.TryGetValue(id, out person))
				return false;
			// A repeat select returns true without sending any events.
			if (selectedCharacterId == id)
				return true;
			// Deselecting first makes the previous person's deselection go out before the new
			// selection.
			Deselect();

			var visitor = person as PersonVisitor;
			// Selecting a visitor calls Start on its quest.
			if (visitor != null && visitor.visitorQuest != null)
				visitor.visitorQuest.Start();

			selectedCharacterId = id;
			facade?.Selection(id, true);
			// LogicCharacterManager passes false when the selection came from the static event
			// itself.
			if (sendStatic)
				SetSelectionEvent.Send(person, true, false);
			return true;
		}

		public void Deselect()
		{
			int id = selectedCharacterId;
			Person person;
			// Returns without changing the selected id when that id is not in persons, which
			// includes InvalidId.
			if (!persons.TryGetValue(id, out person))
				return;
			selectedCharacterId = PersonData.InvalidId;
			facade?.Selection(id, false);
			// Unlike Select, a deselection is always sent on the static event.
			SetSelectionEvent.Send(person, false, false);
		}
	}
}

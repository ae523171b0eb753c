/*
 * Sits between the person logic and the presentation. Requests from the presentation (select,
 * move, exercise, kick, claim, skip) are checked here and passed on to PersonManager or the
 * quests. PersonManager calls the internal methods back, and they push creations, updates,
 * selection and exercise stages out as C# events and as calls on the bound presenter. Awake
 * registers this facade with PersonManager and subscribes to the static level-up and selection
 * events, and OnDestroy undoes both. While no presenter is bound, every presenter call is skipped.
 */
using System;
using System.Linq;
using Data;
using Data.Person;
using Data.Quests.Visitor;
using Data.Room;
using Logic.Estate;
using Logic.FacadesBase;
using Logic.Quests.Base;

namespace Logic.Persons.Facade
{
	[BridgeBinder.BindBridgeInterface(typeof(Presentation.Facades.PresentationCharacterManagerBase))]
	public class LogicCharacterManager : BaseLogicFacade
	{
		private Presentation.Facades.PresentationCharacterManagerBase presenter = null;

		public event Action<int, bool, bool> CharacterSelectionEvent;
		public event Action<int, int, int> CharacterRefusedExerciseEvent;
		public event Action<int, int, int> CharacterReadyToSkipExerciseEvent;
		public event Action<int, int, int, ExerciseInitiator, TimeSpan> CharacterSchedulePendingExerciseEvent;
		public event Action<int, int, TimeSpan> CharacterSwitchPendingExerciseEvent;
		public event Action<int, int> CharacterCancelPendingExerciseEvent;
		public event Action<int, int> CharacterLevelUpEvent;

		/// <summary>
		/// The bridge binder hands the presenter in here; until then presenter stays null and the
		/// forwarding calls below do nothing on the presenter side.
		/// </summary>
		[BridgeBinder.BindBridgeSubscribe]
		private void Subscribe(Presentation.Facades.PresentationCharacterManagerBase presenter)
		{
			this.presenter = presenter;
		}

		/// <summary>
		/// The cast throws InvalidCastException if the core holds some other IPersonManager
		/// implementation.
		/// </summary>
		private PersonManager manager { get { return (PersonManager)gameCore.personManager; } }

		private void Awake()
		{
			// PersonManager reaches this facade only through this field and guards each call with
			// ?., so the person logic still runs without a facade.
			manager.facade = this;
			Events.CharacterLevelUpEvent.Event += OnLevelUp;
			Events.SetSelectionEvent.Event += OnSetSelection;
		}

		private void OnDestroy()
		{
			Events.CharacterLevelUpEvent.Event -= OnLevelUp;
			Events.SetSelectionEvent.Event -= OnSetSelection;
			// gameCore is checked first because manager is read through it. The link is cleared
			// only if it still points to this instance, so a facade registered later stays bound.
			if (gameCore != null && manager.facade == this)
				manager.facade = null;
		}

		private void OnLevelUp(Person person, int level)
		{
			// Forwards a trainer level-up to C# listeners as (person id, new level).
			CharacterLevelUpEvent?.Invoke(person.id, level);
		}

		// The presentation selects a person through the static event too (a new trainer client).
		private void OnSetSelection(Person person, bool selected, bool focus)
		{
			// Deselections and repeats of the current selection are ignored; sendStatic false
			// keeps the selection that came from the static event from being sent on it again.
			if (person != null && selected && person.id != selectedCharacterId)
				manager.Select(person.id, false);
		}

		public int selectedCharacterId { get { return manager.selectedCharacterId; } }
		/// <summary>
		/// PersonData.InvalidId means nothing is selected.
		/// </summary>
		public bool hasSelection { get { return selectedCharacterId != PersonData.InvalidId; } }
		public SportsmenLogic sportsmen { get { return gameCore.sportsmen; } }

		private Person Find(int id)
		{
			Person person;
			// Unknown ids give null; the request methods below treat that as nothing to do.
			return manager.persons.TryGetValue(id, out person) ? person : null;
		}

		public void KickRequest(int id)
		{
			// Trainer clients can't be kicked, and a visitor already leaving is not kicked a
			// second time.
			var visitor = Find(id) as PersonVisitor;
			if (visitor != null && !(visitor is PersonTrainerClient) && visitor.state != PersonState.Leaving)
				gameCore.quests.Kick(visitor);
		}

		public void ClaimQuestRequest(int id)
		{
			var visitor = Find(id) as PersonVisitor;
			if (visitor != null)
				gameCore.quests.Claim(visitor);
		}

		/// <summary>
		/// Returns false for an unknown id and true if the id is already selected; a new selection
		/// is also announced on the static event.
		/// </summary>
		public bool SelectCharacterRequest(int id)
		{
			return manager.Select(id, true);
		}

		public void DeselectCharacterIfSelectedRequest(int id)
		{
			// InvalidId deselects whatever is selected; any other id deselects only when it is the
			// current selection.
			if (id == PersonData.InvalidId || id == selectedCharacterId)
				manager.Deselect();
		}

		public void SkipExerciseRequest(int id)
		{
			// An unknown id becomes null, and SkipExercise returns false for null.
			manager.SkipExercise(Find(id));
		}

		/// <summary>
		/// The player sends a visitor to an exercise on the club's equipment (initiator Player).
		/// </summary>
		public bool ExerciseRequest(int id, int exerciseId)
		{
			// Only persons reporting isPlayerControllable, which PersonVisitor does, can be sent;
			// a null person or exercise returns false.
			var person = Find(id);
			var exercise = DataTables.instance.GetExercise(exerciseId);
			if (person == null || exercise == null || !person.isPlayerControllable)
				return false;
			// The Player initiator makes PersonManager report a refusal through Refused when no
			// equipment is free.
			return manager.StartExercise(person, exercise, ExerciseInitiator.Player);
		}

		/// <summary>
		/// The exercises the club's equipment offers (what the HUD exercise selector lists).
		/// </summary>
		public Exercise[] GetClubExercises()
		{
			// Collects the exercise ids of every piece of equipment and drops duplicates, so an
			// exercise offered by two machines is listed once; e.g. machines offering {1,2} and
			// {2,3} give exercises 1, 2 and 3.
			return gameCore.rooms.equipment.SelectMany(e => e.estateType.exercises).Distinct().Select(DataTables.instance.GetExercise).ToArray();
		}

		/// <summary>
		/// The person now under this id: a visitor becoming a client or a sportsman keeps its id.
		/// </summary>
		public Data.Person.Info.IPersonInfo GetPersonInfo(int id)
		{
			// Person implements IPersonInfo, so the live logic object is returned; null for an
			// unknown id.
			return Find(id);
		}

		public bool MoveCharacterRequest(int id, RoomCoordinates position)
		{
			var person = Find(id);
			// Checks in order that the person exists, is controllable, stands idle, and that the
			// target is inside the club's rooms. The presenter performs the move, and true is
			// returned even when no presenter is bound.
			if (person == null || !person.isPlayerControllable || person.state != PersonState.Idle || !gameCore.rooms.Contains(position))
				return false;
			if (presenter != null)
				presenter.MoveCharacterRequest(id, position);
			return true;
		}

		public QuestStage? GetQuestStage(int id)
		{
			var visitor = Find(id) as PersonVisitor;
			// Null when the person is missing, is not a visitor, or has no quest.
			if (visitor == null || visitor.visitorQuest == null)
				return null;
			return visitor.visitorQuest.stage;
		}

		public VisitorQuestObjectiveData GetVisitorQuestCurrentObjectiveData(int id)
		{
			var visitor = Find(id) as PersonVisitor;
			return visitor != null && visitor.visitorQuest != null ? visitor.visitorQuest.currentObjective : null;
		}

		/// <summary>
		/// Called by PersonManager.Add after the person is stored under its id.
		/// </summary>
		internal void Created(Person person)
		{
			if (presenter != null)
				presenter.CreateCharacterRequest(person);
		}

		internal void Destroyed(int id)
		{
			if (presenter != null)
				presenter.DestroyCharacterRequest(id);
		}

		internal void ShowStyleWindow()
		{
			if (presenter != null)
				presenter.ShowStyleWindowRequest();
		}

		internal void Updated(int id)
		{
			if (presenter != null)
				presenter.UpdateCharacterRequest(id);
		}

		internal void Selection(int id, bool selected)
		{
			// Selections raised from the logic never ask for focus.
			CharacterSelectionEvent?.Invoke(id, selected, false);
		}

		internal void Refused(Person person, Equipment equipment, Exercise exercise)
		{
			// Equipment is null when no free equipment was found, and EquipmentData.InvalidId is
			// sent in its place.
			CharacterRefusedExerciseEvent?.Invoke(person.id, equipment != null ? equipment.id : Data.Estate.EquipmentData.InvalidId, exercise.id);
		}

		internal void Scheduled(Person person)
		{
			// Called right after StartExercise has booked the equipment and exercise, so neither
			// is null here.
			CharacterSchedulePendingExerciseEvent?.Invoke(person.id, person.equipment.id, person.exercise.id, person.initiator, person.duration);
			if (presenter != null)
				presenter.StartExerciseRequest(person.id, person.equipment.id, person.exercise, person.initiator, person.duration, 0);
		}

		internal void SwitchPending(Person person)
		{
			// Only the exercise and duration change; the booked equipment stays the same.
			CharacterSwitchPendingExerciseEvent?.Invoke(person.id, person.exercise.id, person.duration);
			if (presenter != null)
				presenter.SwitchExerciseRequest(person.id, person.exercise, person.duration);
		}

		internal void CancelPending(Person person)
		{
			// PersonManager calls this before it clears the person's equipment and exercise, so
			// both can still be read.
			CharacterCancelPendingExerciseEvent?.Invoke(person.id, person.equipment.id);
			if (presenter != null)
				presenter.EndExerciseRequest(person.id, person.equipment.id, person.exercise, person.initiator, 0);
		}

		internal void ReadyToSkip(Person person)
		{
			// Raised when the workout begins, which is the point from which SkipExercise accepts
			// the person.
			CharacterReadyToSkipExerciseEvent?.Invoke(person.id, person.equipment.id, person.exercise.id);
		}

		internal void Ended(Person person, Equipment equipment, Exercise exercise, ExerciseInitiator initiator, Logic.Persons.ExerciseFlags flags)
		{
			// Gets the equipment, exercise and initiator that EndExercise captured before clearing
			// the person's fields.
			if (presenter != null)
				presenter.EndExerciseRequest(person.id, equipment.id, exercise, initiator, flags);
		}
	}
}

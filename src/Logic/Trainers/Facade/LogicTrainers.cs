/*
 * Exposes trainer state and actions to the bound trainer presenter, reading trainers live from the
 * person manager each time they are needed. Hiring does not create a trainer here; it starts a
 * tutorial sequence carrying the cost and name for the next slot. Assigning a visitor takes two
 * steps: RememberSelectedVisitor stores the selected visitor, and AssignVisitorToTrainer later
 * hands it to a trainer and clears it on success. Experience updates are forwarded to the
 * presenter as an overhead level-up or XP display.
 */
using System.Linq;
using BridgeBinder;
using Data;
using Logic.Core;
using Logic.Persons;
using Presentation.Facades;

namespace Logic.Trainers.Facade
{
	[UnityEngine.DisallowMultipleComponent]
	[BindBridgeInterface(typeof(PresentationTrainers))]
	[UnityEngine.AddComponentMenu("Kingdom/Logic/Achievements/Facade/Logic Trainers")]
	public class LogicTrainers : Logic.FacadesBase.BaseLogicFacade
	{
		/// <summary>
		/// Set by RememberSelectedVisitor and cleared after a successful assignment; goingToAssign
		/// reports whether it is set.
		/// </summary>
		private Logic.Persons.PersonVisitor _visitorToAssign;
		private Presentation.Facades.PresentationTrainers presenter = null;

		public PersonVisitor visitorToAssign { get { return _visitorToAssign; } private set { _visitorToAssign = value; } }
		public System.Collections.Generic.IEnumerable<Logic.Persons.PersonTrainer> trainers { get { return GetTrainers(); } }
		public bool goingToAssign { get { return visitorToAssign != null; } }
		public bool availableSomeone { get { return GetIsAvailableSomeone(); } }
		public int maxTrainersCount { get { return Data.DataTables.instance.trainerUnlocks.Length; } }
		public int nextLevelHire { get { return NextLevelHire(); } }
		public Cost hireCost { get { return HireCost();} }

		private IPersonManager personManager { get { return gameCore.personManager; } }
		
		[BindBridgeSubscribe]
		private void Subscribe(Presentation.Facades.PresentationTrainers presenter)
		{
			this.presenter = presenter;
		}

		private void Awake()
		{
			Logic.Persons.Events.CharacterExperienceUpdatedEvent.Event += OnXpUpdate;
		}

		private void OnDestroy()
		{
			Logic.Persons.Events.CharacterExperienceUpdatedEvent.Event -= OnXpUpdate;
		}
		
		public CanUseFeatureResult canUseMyFeature
		{
			get
			{
				
				// The feature is locked until the player reaches the level of the first trainer
				// unlock row; later rows play no part in this check.
				if (playerProfile.level < Data.DataTables.instance.trainerUnlocks[0].level)
					return new CanUseFeatureResult(CanUseFeatureResult.ResultType.LockedNeededLevel);
				
				return new CanUseFeatureResult(CanUseFeatureResult.ResultType.CanUse);
			}
		}
	
		public void OnXpUpdate(Logic.Persons.Person person, int xp)
		{
			var trainer = person as Logic.Persons.PersonTrainer;
			if (trainer != null)
			{
				if(trainer.canLevelUp)
					presenter.SetOverheadUILevelUp(trainer);
				else
					presenter.SetOverheadUIXP(trainer, xp);
			}
		}

		/// <summary>
		/// Returns false when trainers are disabled or a tutorial is running or blocked. Otherwise
		/// it returns true once the hire sequence has started, not when the hire finishes.
		/// </summary>
		public bool HireTrainer()
		{
			if (DebugHacks.disableTrainers)
				return false;

			if (gameCore.quests.tutorial.isRunning || gameCore.quests.tutorial.forceBlockTutorialsStart)
				return false;

			var trs = trainers.ToArray();

			// The name is looked up by the current trainer count, so with 2 trainers the key is 2
			// and the fallback is "Trainer 2", while the analytics label counts from one and reads
			// "idx 3".
			var trainerName = "Trainer " + trs.Length.ToString();

			TrainerName name;
			if (DataTables.instance.trainerNames.TryGetValue(trs.Length, out name))
				trainerName = name.name;

			var tutor = new Logic.Quests.Tutorial.TutorSequenceNewTrainer(gameCore, gameCore.quests.tutorial.Presenter, hireCost,
				new global::Core.Analytics.Analytics.MoneyInfo("HireTrainer", "idx " + (trs.Length + 1).ToString()),
				trainerName);
			tutor.Init();
			
			gameCore.quests.tutorial.RunSequence(tutor);
			return true;
		}

		public void RememberSelectedVisitor()
		{
			if (DebugHacks.disableTrainers)
				return;

			// The key check covers a selection id that is negative or no longer present; a selected
			// non-visitor also yields null.
			if (personManager.persons.ContainsKey(personManager.selectedCharacterId))
				visitorToAssign = personManager.persons [personManager.selectedCharacterId] as PersonVisitor;
			else
				visitorToAssign = null;
		}
		
		public PersonTrainerClient AssignVisitorToTrainer(int trainerIdx)
		{
			if (DebugHacks.disableTrainers)
				return null;

			if (visitorToAssign == null)
			{
				UnityEngine.Debug.LogError("AssignVisitorToTrainer : visitorToAssign == null");
				return null;
			}

			var pt = this.trainers.ToArray();
			// trainerIdx indexes trainers in the order persons.Values enumerates them; an index at
			// or past the count logs an error and returns null.
			if (trainerIdx < pt.Length)
			{
				var trainer = pt[trainerIdx];
				var tc = trainer.AssignClient(visitorToAssign);
				if (tc != null)
				{
					// The visitor is cleared only on success, so after a failed assignment the
					// same visitor can be tried with another trainer.
					visitorToAssign = null;
					return tc;
				}
				else
					UnityEngine.Debug.LogWarning("AssignVisitorToTrainer : can't assign visitor ");
			}
			else
			{
				UnityEngine.Debug.LogError("AssignVisitorToTrainer wring idx " + trainerIdx.ToString());
			}

			return null;
		}
		
		public string BestWorkstationForTrainer(Data.Person.Info.IPersonTrainerInfo trainer)
		{
			var locId = gameCore.shopUltimate.BestEquipmentForTrainerLevel(trainer.level).locNameId;
			return Data.Loc.Get(locId);
		}

		public PersonTrainer SelectedTrainer()
		{
			if (personManager.persons.ContainsKey(personManager.selectedCharacterId))
			{
				var p = personManager.persons[personManager.selectedCharacterId];
				var trainer = p as Logic.Persons.PersonTrainer;
				if (trainer != null)
					return trainer;
			}
			
			return null;
		}
		
		public bool IsTrainerClient(int id)
		{
			foreach (var trainer in trainers)
			{
				if (trainer.IsTrainingClient(id))
					return true;
			}

			return false;
		}

		public Data.Person.PersonAppearance GetTrainerAppearance(int trainerIdx)
		{
			return gameCore.personManager.GetTrainerAppearance(trainerIdx);
		}

		private System.Collections.Generic.IEnumerable<PersonTrainer> GetTrainers()
		{
			// Evaluated lazily, so each enumeration rescans all persons; callers that index it
			// copy it to an array first.
			return personManager.persons.Values
				.Where(person => person is PersonTrainer)
				.Select(person => person as PersonTrainer);
		}
	
		private Cost HireCost()
		{			
			// The unlock row index equals the current trainer count: with 2 trainers the cost
			// comes from trainerUnlocks[2]. When every row is used the unlock is null, and a
			// 100-coin, level 0 cost is returned after an error is logged.
			var unlock = CurrentTrainersUnlock();
			
			if (unlock != null)
			{
				return new Cost(unlock.price_type, unlock.hirePrice, unlock.level);
			}
			else
			{
				UnityEngine.Debug.LogError ("LogicTrainers::HirePrice unlock == NULL");
				return new Data.Cost (Data.Cost.CostType.CoinsOnly, 100, 0);
			}
		}
		
		private int NextLevelHire()
		{
			// Returns the level of the first row in table order whose level is above the player's,
			// or -1 when there is none.
			foreach (var unlock in Data.DataTables.instance.trainerUnlocks)
				if (unlock.level > playerProfile.level)
					return unlock.level;

			return -1;
		}

		private Data.Person.TrainerUnlock CurrentTrainersUnlock()
		{
			var curTrainersCount = trainers.Count();
			var unlocks = Data.DataTables.instance.trainerUnlocks;
			if (curTrainersCount < unlocks.Length)
			{
				return unlocks[curTrainersCount];
			}

			return null;
		}

		public bool IsAvailableWithSkill(int level)
		{
			var ts = GetTrainers();
			foreach (var t in ts)
			{
				if ((t.level >= level) && t.canAssign)
					return true;
			}

			return false;
		}

		private bool GetIsAvailableSomeone()
		{
			foreach (var t in trainers)
			{
				if(t.canAssign) return true;
			}

			return false;
		}
	}
}

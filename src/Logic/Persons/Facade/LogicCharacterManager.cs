using System;
using Data.Person;
using Data.Quests.Visitor;
using Data.Room;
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

		[BridgeBinder.BindBridgeSubscribe]
		private void Subscribe(Presentation.Facades.PresentationCharacterManagerBase presenter)
		{
			this.presenter = presenter;
		}

		public int selectedCharacterId { get { throw new System.NotImplementedException(); } }
		public bool hasSelection { get { throw new System.NotImplementedException(); } }
		public SportsmenLogic sportsmen { get { throw new System.NotImplementedException(); } }

		public void KickRequest(int id)
		{
			throw new System.NotImplementedException();
		}

		public void ClaimQuestRequest(int id)
		{
			throw new System.NotImplementedException();
		}

		public bool SelectCharacterRequest(int id)
		{
			throw new System.NotImplementedException();
		}

		public void DeselectCharacterIfSelectedRequest(int id)
		{
			throw new System.NotImplementedException();
		}

		public void SkipExerciseRequest(int id)
		{
			throw new System.NotImplementedException();
		}

		public bool MoveCharacterRequest(int id, RoomCoordinates position)
		{
			throw new System.NotImplementedException();
		}

		public QuestStage? GetQuestStage(int id)
		{
			throw new System.NotImplementedException();
		}

		public VisitorQuestObjectiveData GetVisitorQuestCurrentObjectiveData(int id)
		{
			throw new System.NotImplementedException();
		}

		public Data.Person.Info.IPersonInfo GetPersonInfo(int id)
		{
			throw new System.NotImplementedException();
		}
	}
}

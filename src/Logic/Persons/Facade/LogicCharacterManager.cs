using Data.Quests.Visitor;
using Data.Room;
using Logic.FacadesBase;
using Logic.Quests.Base;

namespace Logic.Persons.Facade
{
	public class LogicCharacterManager : BaseLogicFacade
	{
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
	}
}

using System.Collections.Generic;
using Logic.PlayerProfile;
using Logic.Rooms.Facade;
using Logic.Trainers.Facade;

namespace Logic.Quests.Visitor
{
	[BridgeBinder.BindBridgeInterface(typeof(Presentation.Facades.PresentationQuests))]
	public class VisitorQuestsManager : Logic.FacadesBase.BaseLogicFacade
	{
		public bool isTutorialRunning { get { throw new System.NotImplementedException(); } }

		public Logic.Quests.Juicer.JuiceQuestLogic GetJuiceQuest(int id)
		{
			throw new System.NotImplementedException();
		}

		public LogicRoomManagerBase roomManager { get { throw new System.NotImplementedException(); } }
		public List<VisitorQuestLogic> quests { get { throw new System.NotImplementedException(); } }
		public LogicTrainers trainers { get { throw new System.NotImplementedException(); } }

		public int ActualQuestsCount()
		{
			throw new System.NotImplementedException();
		}

		public VisitorQuestLogic GetVisitorQuest(int visitorId)
		{
			throw new System.NotImplementedException();
		}
	}
}

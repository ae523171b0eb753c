using System.Collections.Generic;
using Logic.PlayerProfile;
using Logic.Rooms.Facade;
using Logic.Trainers.Facade;

namespace Logic.Quests.Visitor
{
	public class VisitorQuestsManager
	{
		public LogicRoomManagerBase roomManager { get { throw new System.NotImplementedException(); } }
		public IPlayerProfile playerProfile { get { throw new System.NotImplementedException(); } }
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

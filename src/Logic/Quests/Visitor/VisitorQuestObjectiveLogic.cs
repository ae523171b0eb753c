using Data;
using Data.Quests.Visitor;

namespace Logic.Quests.Visitor
{
	public class VisitorQuestObjectiveLogic
	{
		public VisitorQuestData.ObjectiveType type { get { throw new System.NotImplementedException(); } }
		public Exercise exercise { get { throw new System.NotImplementedException(); } }
		public ExersiseType exerciseType { get { throw new System.NotImplementedException(); } }
		public string progress { get { throw new System.NotImplementedException(); } }
		public bool completed { get { throw new System.NotImplementedException(); } }
	}
}

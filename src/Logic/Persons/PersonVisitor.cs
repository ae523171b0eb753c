using Data.Person.Info;
using Logic.Quests.Visitor;

namespace Logic.Persons
{
	public class PersonVisitor : Person, IPersonVisitorInfo
	{
		public VisitorQuestLogic visitorQuest { get; set; }
		public bool canAssignTrainer { get { throw new System.NotImplementedException(); } }
	}
}

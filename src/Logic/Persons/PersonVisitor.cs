/*
 * Visitor person tied to a visitor quest; visitors are the persons the player controls and sends
 * to exercises.
 */
using Data.Person.Info;
using Logic.Quests.Visitor;

namespace Logic.Persons
{
	public class PersonVisitor : Person, IPersonVisitorInfo
	{
		public VisitorQuestLogic visitorQuest { get; set; }
		/// <summary>
		/// A visitor without a quest, or with a completed one, can't take a trainer.
		/// </summary>
		public virtual bool canAssignTrainer { get { return visitorQuest != null && !visitorQuest.completed; } }
		public override bool isPlayerControllable { get { return true; } }
		public override bool canBeTrainedByPlayer { get { return true; } }
	}
}

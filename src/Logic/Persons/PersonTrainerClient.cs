using Data.Person.Info;

namespace Logic.Persons
{
	/// <summary>
	/// A visitor taken by a trainer: the trainer, not the player, sends it to exercises.
	/// </summary>
	public class PersonTrainerClient : PersonVisitor, IPersonTrainerClientInfo
	{
		public PersonTrainer trainer { get; internal set; }
		public override bool canAssignTrainer { get { return false; } }
		public override bool isPlayerControllable { get { return false; } }
		public override bool canBeTrainedByPlayer { get { return false; } }
	}
}

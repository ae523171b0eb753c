using Data.Person.Info;
using Logic.Trainers;

namespace Logic.Persons
{
	public class PersonTrainer : Person, IPersonTrainerInfo
	{
		public int level { get; set; }
		public TrainingClientLogic[] clients { get; set; }
		public bool needToUpdateOverheadUI { get; set; }
		public float expProgress { get { throw new System.NotImplementedException(); } }
		public string expTxt { get { throw new System.NotImplementedException(); } }
		public int clientsMax { get { throw new System.NotImplementedException(); } }
		public int coinsBonus { get { throw new System.NotImplementedException(); } }
		public TrainerNextUnlockInfo nextUnlock { get { throw new System.NotImplementedException(); } }
		public bool canLevelUp { get { throw new System.NotImplementedException(); } }
		public bool canAssign { get { throw new System.NotImplementedException(); } }

		public void LevelUp()
		{
			throw new System.NotImplementedException();
		}

		public PersonTrainerClient AssignClient(PersonVisitor visitor)
		{
			throw new System.NotImplementedException();
		}

		public bool IsTrainingClient(int id)
		{
			throw new System.NotImplementedException();
		}
	}
}

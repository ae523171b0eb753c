namespace Logic.Quests.Juicer
{
	public class JuiceQuestLogic
	{
		public bool completed { get { throw new System.NotImplementedException(); } }
		public bool isNew { get { throw new System.NotImplementedException(); } }
		public bool readyToComplete { get { throw new System.NotImplementedException(); } }
		public int exerciseId { get { throw new System.NotImplementedException(); } }
		public int exerciseCompleteId { get { throw new System.NotImplementedException(); } }
	}
}

namespace Logic.Quests.Tutorial
{
	public class TutorialManager
	{
		public bool isRunning { get { throw new System.NotImplementedException(); } }
		public bool forceBlockTutorialsStart { get { throw new System.NotImplementedException(); } }
		public object Presenter { get { throw new System.NotImplementedException(); } }

		public void RunSequence(TutorSequenceNewTrainer sequence)
		{
			throw new System.NotImplementedException();
		}
	}
}

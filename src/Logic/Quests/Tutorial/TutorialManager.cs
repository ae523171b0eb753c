/*
 * Lets only one sequence run at a time: a call made while one runs is dropped, and the slot frees
 * when the sequence calls its onEnd, which may happen inside Run itself.
 */
namespace Logic.Quests.Tutorial
{
	/// <summary>
	/// Runs one tutorial sequence at a time.
	/// </summary>
	public class TutorialManager
	{
		private TutorSequenceNewTrainer current;

		public bool isRunning { get { return current != null; } }
		public bool forceBlockTutorialsStart { get; set; }
		public ITutorialPresenter Presenter { get; set; }

		public void RunSequence(TutorSequenceNewTrainer sequence)
		{
			if (isRunning)
				return;
			current = sequence;
			sequence.Run(() => current = null);
		}
	}
}

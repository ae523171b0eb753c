using Logic.Quests.Tutorial;

namespace Logic.Quests
{
	public class QuestsManager
	{
		public TutorialManager tutorial { get { throw new System.NotImplementedException(); } }
	}
}

using System;
using Logic.Quests.Base;
using View.UI.Base;

namespace View.UI
{
	public class VisitorQuestsViewItem : UIBaseViewListItem
	{
		public event Action skipHandler;

		public VisitorQuestsViewItemType itemType { get { throw new System.NotImplementedException(); } }
		public bool selected { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public bool isTrainerClient { set { throw new System.NotImplementedException(); } }
		public TimeSpan time { set { throw new System.NotImplementedException(); } }
		public int skipPrice { set { throw new System.NotImplementedException(); } }
		public string visitorName { set { throw new System.NotImplementedException(); } }

		public void SetTimerMode()
		{
			throw new System.NotImplementedException();
		}

		public void SetNormalMode(int objectivesCount, int objectivesCompleted, QuestEstimatedRewards rewards)
		{
			throw new System.NotImplementedException();
		}

		public void SetNextVisitorMode(int styleLevel)
		{
			throw new System.NotImplementedException();
		}
	}
}

/*
 * A quest list row that shows exactly one of three child groups, one per
 * VisitorQuestsViewItemType, and fills in that group's texts. The write-only setters push straight
 * to genericView and keep nothing; selected is the only value also stored.
 */
using System;
using Logic.Quests.Base;
using View.UI.Base;

namespace View.UI
{
	/// <summary>
	/// A row of the quest list in one of three modes: a visitor's quest, a timer until the next quest
	/// (with its skip), or the style level the next visitor needs.
	/// </summary>
	public class VisitorQuestsViewItem : UIBaseViewListItem
	{
		public event Action skipHandler;

		bool isSelected;

		public VisitorQuestsViewItemType itemType { get; private set; }
		public bool selected { get { return isSelected; } set { isSelected = value; genericView.SetActive("selected", value); } }
		public bool isTrainerClient { set { genericView.SetActive("trainerClient", value); } }
		/// <summary>
		/// Uses total minutes, so 1 h 5 min 7 s shows as 65:07; D2 pads to two digits but does not
		/// cap them.
		/// </summary>
		public TimeSpan time { set { genericView.SetText("timer/time", string.Format("{0:D2}:{1:D2}", (int)value.TotalMinutes, value.Seconds)); } }
		public int skipPrice { set { genericView.SetText("timer/skipPrice", value.ToString()); } }
		public string visitorName { set { genericView.SetText("normal/name", value); } }

		public void SetTimerMode()
		{
			SetMode(VisitorQuestsViewItemType.Timer);
			// Drops subscribers from an earlier timer use before the skip button is bound again;
			// the button reads skipHandler when clicked, so handlers added after this call still
			// run.
			skipHandler = null;
			genericView.SetButtonCallback("timer/btnSkip", () => {
				if (skipHandler != null)
					skipHandler();
			});
		}

		public void SetNormalMode(int objectivesCount, int objectivesCompleted, QuestEstimatedRewards rewards)
		{
			SetMode(VisitorQuestsViewItemType.Visitor);
			// Completed before total, e.g. 2 of 5 shows as 2/5.
			genericView.SetText("normal/objectives", objectivesCompleted + "/" + objectivesCount);
			// No rewards gives an empty text rather than an error.
			genericView.SetText("normal/rewards", rewards != null ? rewards.ToString() : "");
		}

		public void SetNextVisitorMode(int styleLevel)
		{
			SetMode(VisitorQuestsViewItemType.NextVisitor);
			genericView.SetText("nextVisitor/styleLevel", styleLevel.ToString());
		}

		void SetMode(VisitorQuestsViewItemType type)
		{
			itemType = type;
			genericView.SetActive("normal", type == VisitorQuestsViewItemType.Visitor);
			genericView.SetActive("timer", type == VisitorQuestsViewItemType.Timer);
			genericView.SetActive("nextVisitor", type == VisitorQuestsViewItemType.NextVisitor);
		}
	}
}

using System;
using UnityEngine.UI;

namespace View.UI.HUD
{
	public class HUDView
	{
		public Action OnShowTrainers { get; set; }
		public HUDFeatureEnabler enablerTrainers { get { throw new System.NotImplementedException(); } }
		public HUDPersonPanel personPanel { get { throw new System.NotImplementedException(); } }
		public HUDSportsmanPanel sportsmanPanel { get { throw new System.NotImplementedException(); } }
		public HUDSkipPanel skipPanel { get { throw new System.NotImplementedException(); } }
		public HUDExerciseSelectorPanel exerciseSelectorPanel { get { throw new System.NotImplementedException(); } }
		public Button btnStyle { get { throw new System.NotImplementedException(); } }
		public float storageProgress { set { throw new System.NotImplementedException(); } }
		public string storageItemsTxt { set { throw new System.NotImplementedException(); } }
		public string visitorQuestsCount { set { throw new System.NotImplementedException(); } }

		public void SetStorageNewItems(bool haveNew)
		{
			throw new System.NotImplementedException();
		}

		public void SetPlatinum(int count)
		{
			throw new System.NotImplementedException();
		}

		public void OnPersonSelection()
		{
			throw new System.NotImplementedException();
		}
	}
}

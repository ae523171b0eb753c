using System;
using UnityEngine;
using Logic.Quests.Base;
using Presentation.Facades;
using View.Actors;

namespace View.UI.HUD.VisitorPanel
{
	public class HUDVisitorPanel : MonoBehaviour
	{
		public Action OnClaimRequest { get; set; }
		public Action OnKickRequest { get; set; }
		public Action OnAssignTrainer { get; set; }
		public string personName { set { throw new System.NotImplementedException(); } }
		public CharacterPortrait portrait { set { throw new System.NotImplementedException(); } }
		public bool btnAssignTrainerOn { set { throw new System.NotImplementedException(); } }
		public bool workingWithTrainerOn { set { throw new System.NotImplementedException(); } }
		public bool btnTrainerNotAvailable { set { throw new System.NotImplementedException(); } }
		public bool btnNotTrainerWithSkill { set { throw new System.NotImplementedException(); } }
		public bool btnClaimOn { set { throw new System.NotImplementedException(); } }
		public bool btnKickOn { set { throw new System.NotImplementedException(); } }
		public Color bgColor { set { throw new System.NotImplementedException(); } }
		public QuestEstimatedRewards rewards { set { throw new System.NotImplementedException(); } }
		public VisitorPanelTask[] tasks { get { throw new System.NotImplementedException(); } }

		public void Init(PresentationCharacterManagerBase manager)
		{
			throw new System.NotImplementedException();
		}
	}
}

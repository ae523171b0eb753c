using System;
using UnityEngine;
using View.Actors;

namespace View.UI.HUD
{
	public class HUDTrainerPanel : MonoBehaviour
	{
		public Action OnOpenTrainersView { get; set; }
		public Action OnLevelUpClick { get; set; }
		public Action OnInfoClick { get; set; }
		public CharacterPortrait portrait { set { throw new System.NotImplementedException(); } }
		public string personName { set { throw new System.NotImplementedException(); } }
		public string level { set { throw new System.NotImplementedException(); } }
		public float expProgress { set { throw new System.NotImplementedException(); } }
		public string expTxt { set { throw new System.NotImplementedException(); } }
		public bool levelUpOn { set { throw new System.NotImplementedException(); } }
		public Color bgColor { get { throw new System.NotImplementedException(); } }
		public TrainerClientInfoView[] clients { get { throw new System.NotImplementedException(); } }
	}
}

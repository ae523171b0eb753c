/*
 * Trainer HUD panel driven by a presenter. Write-only setters handle the portrait, name, level,
 * experience and the level-up button. Three button callbacks wired in Awake do nothing while they
 * are unset. The portrait setter passes the previous and the new portrait to
 * CharacterPortrait.Swap and keeps whatever Swap returns.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using View.Actors;
using View.UI.Base;

namespace View.UI.HUD
{
	/// <summary>
	/// The selected trainer: its four client slots are the children "clients/TrainerClientSlot_N".
	/// </summary>
	public class HUDTrainerPanel : UIGenericMonoBehaviour
	{
		CharacterPortrait portraitObject;

		public Action OnOpenTrainersView { get; set; }
		public Action OnLevelUpClick { get; set; }
		public Action OnInfoClick { get; set; }
		public CharacterPortrait portrait { set { portraitObject = CharacterPortrait.Swap(portraitObject, value, genericView.GetTransform("portrait", false)); } }
		public string personName { set { genericView.SetText("name", value); } }
		public string level { set { genericView.SetText("level", value); } }
		public float expProgress { set { genericView.SetSliderValue("expProgress", value); } }
		public string expTxt { set { genericView.SetText("expTxt", value); } }
		public bool levelUpOn { set { genericView.SetActive("btnLvlUp", value); } }
		/// <summary>
		/// Unlike the visitor panel's bgColor, this one can only be read.
		/// </summary>
		public Color bgColor { get { return genericView.GetComponent<Image>("bg").color; } }

		public TrainerClientInfoView[] clients
		{
			get
			{
				// Builds a new array on every read and looks up TrainerClientSlot_0 to _3 each
				// time, so repeated reads repeat the lookups.
				TrainerClientInfoView[] slots = new TrainerClientInfoView[4];
				for (int i = 0; i < slots.Length; i++)
					slots[i] = genericView.GetComponent<TrainerClientInfoView>("clients/TrainerClientSlot_" + i);
				return slots;
			}
		}

		void Awake()
		{
			// Handlers are read when a button fires, so they can be assigned after Awake.
			genericView.SetButtonCallback("btnTrainers", () => Call(OnOpenTrainersView));
			genericView.SetButtonCallback("btnLvlUp", () => Call(OnLevelUpClick));
			genericView.SetButtonCallback("btnInfo", () => Call(OnInfoClick));
		}

		static void Call(Action action)
		{
			if (action != null)
				action();
		}
	}
}

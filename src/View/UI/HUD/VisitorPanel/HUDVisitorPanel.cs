/*
 * Visitor HUD panel. Write-only setters toggle its buttons and status labels and set its name,
 * colour, portrait and rewards text. The tasks property gathers the three task views. Awake wires
 * the claim, kick and assign-trainer buttons to callbacks read at click time, so presenters may
 * set them later. Unset callbacks make those buttons do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Logic.Quests.Base;
using Presentation.Facades;
using View.Actors;
using View.UI.Base;

namespace View.UI.HUD.VisitorPanel
{
	/// <summary>
	/// The selected visitor: its three tasks are the children "tasks/taskN".
	/// </summary>
	public class HUDVisitorPanel : UIGenericMonoBehaviour
	{
		CharacterPortrait portraitObject;

		public Action OnClaimRequest { get; set; }
		public Action OnKickRequest { get; set; }
		public Action OnAssignTrainer { get; set; }
		public string personName { set { genericView.SetText("name", value); } }
		/// <summary>
		/// The old and new portraits go to CharacterPortrait.Swap under the portrait child, and the
		/// returned one is kept for the next swap.
		/// </summary>
		public CharacterPortrait portrait { set { portraitObject = CharacterPortrait.Swap(portraitObject, value, genericView.GetTransform("portrait", false)); } }
		public bool btnAssignTrainerOn { set { genericView.SetActive("btnAssignTrainer", value); } }
		public bool workingWithTrainerOn { set { genericView.SetActive("workingWithTrainer", value); } }
		public bool btnTrainerNotAvailable { set { genericView.SetActive("trainerNotAvailable", value); } }
		public bool btnNotTrainerWithSkill { set { genericView.SetActive("noTrainerWithSkill", value); } }
		public bool btnClaimOn { set { genericView.SetActive("btnClaim", value); } }
		public bool btnKickOn { set { genericView.SetActive("btnKick", value); } }
		/// <summary>
		/// Finds the Image on the bg child on each assignment.
		/// </summary>
		public Color bgColor { set { genericView.GetComponent<Image>("bg").color = value; } }
		/// <summary>
		/// A null value clears the text; otherwise its ToString is shown.
		/// </summary>
		public QuestEstimatedRewards rewards { set { genericView.SetText("rewards", value != null ? value.ToString() : ""); } }

		public VisitorPanelTask[] tasks
		{
			get
			{
				// A new array on every read, with tasks/task0 to tasks/task2 looked up each time.
				VisitorPanelTask[] result = new VisitorPanelTask[3];
				for (int i = 0; i < result.Length; i++)
					result[i] = genericView.GetComponent<VisitorPanelTask>("tasks/task" + i);
				return result;
			}
		}

		void Awake()
		{
			// Each lambda reads its callback at click time rather than capturing it here.
			genericView.SetButtonCallback("btnClaim", () => Call(OnClaimRequest));
			genericView.SetButtonCallback("btnKick", () => Call(OnKickRequest));
			genericView.SetButtonCallback("btnAssignTrainer", () => Call(OnAssignTrainer));
		}

		/// <summary>
		/// The plain panel needs nothing of the manager that the character presenter hands in.
		/// </summary>
		public void Init(PresentationCharacterManagerBase manager)
		{
		}

		static void Call(Action action)
		{
			if (action != null)
				action();
		}
	}
}

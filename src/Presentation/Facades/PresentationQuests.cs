/*
 * Connects the visitor-quest logic to the presentation. The bound VisitorQuestsManager arrives
 * through Subscribe, and Start then builds a PresentationQuestsVisitor over it. Start also
 * forwards that visitor's selection requests to the character provider on this same object. Each
 * VisitorQuestsUpdatedEvent asks the visitor to schedule a view refresh. Quest lookups and
 * isTutorialRunning only read the manager, which Subscribe alone sets. ShowMessage shows a
 * tutorial message on a blocking overlay and calls back once the player hides it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Data;
using Logic.Quests.Tutorial;
using Presentation.Base;
using Logic.Quests.Juicer;
using Logic.Quests.Visitor;
using Presentation.Providers;
using Presentation.Quests;

namespace Presentation.Facades
{
	[BridgeBinder.BindBridgeInterface(typeof(VisitorQuestsManager))]
	public class PresentationQuests : MonoBehaviour, IQuestsInteractionProvider, ITutorialPresenter
	{
		private VisitorQuestsManager logic;
		private PresentationQuestsVisitor visitorQuests;

		/// <summary>
		/// Both providers are looked up on every access, so they must be components on this same
		/// GameObject.
		/// </summary>
		public ICharacterInteractionProvider characterInteractionProvider { get { return GetComponent<ICharacterInteractionProvider>(); } }
		public IEquipmentInteractionProvider equipmentInteractionProvider { get { return GetComponent<IEquipmentInteractionProvider>(); } }

		public bool isTutorialRunning { get { return logic.isTutorialRunning; } }

		[BridgeBinder.BindBridgeSubscribe]
		private void Subscribe(VisitorQuestsManager logic)
		{
			this.logic = logic;
		}

		private void Start()
		{
			visitorQuests = new PresentationQuestsVisitor(logic, this);
			// A visitor id raised by the quest view selects that character through the provider.
			visitorQuests.SelectVisitorById += id => characterInteractionProvider.SelectCharacter(id);
		}

		[BridgeBinder.BindBridgeEvent("VisitorQuestsUpdatedEvent")]
		private void OnVisitorQuestsUpdatedEvent()
		{
			visitorQuests.ScheduleUpdateView();
		}

		private void OnDestroy()
		{
			// Start may not have run before destruction, so visitorQuests can still be null here.
			if (visitorQuests != null)
				visitorQuests.OnDestroy();
		}

		public VisitorQuestLogic GetVisitorQuest(int id)
		{
			return logic.GetVisitorQuest(id);
		}

		public JuiceQuestLogic GetJuiceQuest(int id)
		{
			return logic.GetJuiceQuest(id);
		}

		/// <summary>
		/// Shows a tutorial message on the overlay, blocking the screen until the player hides it.
		/// </summary>
		public void ShowMessage(string text, int personId, Action onHide)
		{
			var overlay = new BasePresentationCommon().gui.tutorial;
			overlay.gameObject.SetActive(true);
			overlay.ShowBlockRect(true);
			// The handler is declared before it is assigned so the lambda can remove itself, so
			// each message's callback runs once.
			UnityAction hidden = null;
			hidden = () => {
				overlay.onHideHandler.RemoveListener(hidden);
				overlay.HideRect();
				overlay.gameObject.SetActive(false);
				// The caller's callback runs only after the overlay has been hidden and
				// deactivated.
				onHide();
			};
			overlay.onHideHandler.AddListener(hidden);
			overlay.ShowModalMessage(Loc.Get("tutorTitle"), text);
		}
	}
}

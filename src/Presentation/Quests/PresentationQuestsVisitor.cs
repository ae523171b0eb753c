/*
 * Presents the visitor quest list and the HUD visitor panel. The view calls back into this class
 * on show, item click, live tick and hide. A full rebuild runs as a coroutine one frame later: it
 * fills one list item per quest in either timer mode or normal mode, then appends a "next visitor"
 * item once the player reaches the club's first expand level. Character and equipment selection
 * events from the parent's providers refresh only the estimated rewards of the matching items, and
 * the person selection event fills the visitor panel. Handlers subscribed in the constructor are
 * removed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Assets;
using Core.EventSystem;
using Data.Room;
using Logic.Quests.Visitor;
using Logic.Persons;
using Logic.Rooms;
using Presentation.Facades;
using Presentation.Providers;
using View.Actors;
using UnityEngine;

namespace Presentation.Quests
{
	public class PresentationQuestsVisitor : Base.BasePresentationNested<VisitorQuestsManager, PresentationQuests> {
		private View.UI.VisitorQuestsView				view;
		/// <summary>
		/// Holds the pending rebuild coroutine; while it is non-null, further rebuild requests are
		/// ignored and UpdateTimers skips its tick.
		/// </summary>
		private System.Collections.IEnumerator			updateViewJob;

		public PresentationQuestsVisitor(VisitorQuestsManager logic, PresentationQuests parentFacade) : base(logic, parentFacade) {
			view = gui.visitorQuests;

			view.OnUpdateContentOnShow_Callback = ScheduleUpdateView;
			view.OnItemSelected_Callback        = OnItemSelected;
			view.OnLiveUpdate_Callback          = UpdateTimers;
			view.OnHide_Callback                = OnHide;

			Logic.Persons.Events.SetSelectionEvent.Event	+= OnSetSelectionEvent;

			parent.characterInteractionProvider.onCharacterSelected								+= OnCharacterSelected;
			parent.characterInteractionProvider.onCharacterDeselected                           += OnCharacterDeselected;

			parent.equipmentInteractionProvider.onEquipmentSelected								+= OnEquipmentSelected;
			parent.equipmentInteractionProvider.onEquipmentDeselected							+= OnEquipmentDeselected;
		}

		/// <summary>
		/// Raised with an item's idx when a list item other than the next-visitor entry is clicked;
		/// with no subscribers the click does nothing.
		/// </summary>
		public event System.Action<int> SelectVisitorById;

		public void OnDestroy() {
			Logic.Persons.Events.SetSelectionEvent.Event	-= OnSetSelectionEvent;

			parent.characterInteractionProvider.onCharacterSelected								-= OnCharacterSelected;
			parent.characterInteractionProvider.onCharacterDeselected                           -= OnCharacterDeselected;

			parent.equipmentInteractionProvider.onEquipmentSelected								-= OnEquipmentSelected;
			parent.equipmentInteractionProvider.onEquipmentDeselected							-= OnEquipmentDeselected;
		}

		/// <summary>
		/// Writes "visitors/capacity" to both the list header and the HUD; for example, 4 quests
		/// and a style capacity of 6 give "4/6". Once the player level reaches the first expand
		/// level, it grows the list by one and turns the last item into the next-visitor entry with
		/// idx -1, the marker that OnItemSelected checks.
		/// </summary>
		private void UpdateStyleAndCapacity() {
			string clubName 	= logic.roomManager.GetRoomNameOfType(RoomType.Club);
			int styleCapacity 	= logic.roomManager.roomCapacity.GetStyleCapacity(clubName);

			int visitorCount 	= logic.ActualQuestsCount();
			view.txtVisitorCount 	= visitorCount + "/" + styleCapacity;

			gui.hud.visitorQuestsCount = visitorCount + "/" + styleCapacity;

			if (logic.playerProfile.level >= logic.roomManager.roomCapacity.GetFirstExpandLevel(clubName))
			{
				view.UpdateItemsCount(view.items.Count + 1);
				View.UI.VisitorQuestsViewItem item = view.items[view.items.Count - 1];

				int totalStyle = logic.roomManager.roomCapacity.GetTotalStylePoints(clubName);
				// The entry shows the style level needed for the next visitor, derived from the
				// club's current total style points.
				item.SetNextVisitorMode(logic.roomManager.roomCapacity.GetStyleLevelForNextVisitor(totalStyle, clubName));
				item.idx = -1;
			}
		}

		private void OnHide() {
			view.SetSelectedItem(null);
		}

		/// <summary>
		/// Starts the rebuild on the parent's coroutine runner only when none is pending, so
		/// several requests within one frame lead to a single rebuild.
		/// </summary>
		public void ScheduleUpdateView() {
			if (updateViewJob == null)
			{
				updateViewJob = UpdateViewJob();
				parent.StartCoroutine(updateViewJob);
			}
		}

		/// <summary>
		/// Refreshes the countdown and skip price of items whose quest has a timer. It is skipped
		/// while a rebuild is pending, because the item list may not yet match the quest list. Item
		/// i is assumed to belong to quest i, which is the order UpdateViewJob builds them in.
		/// </summary>
		public void UpdateTimers() {
			List<VisitorQuestLogic> visitorQuestsList = logic.quests;
			if (visitorQuestsList == null)
			{
				Debug.LogError("PresentationQuestsVisitor logic.quests == null");
				return;
			}
			if (updateViewJob != null)
				return;

			for (int i = 0; i < visitorQuestsList.Count; ++i) {
				VisitorQuestLogic      visitorQuestLogic = visitorQuestsList[i];
				View.UI.VisitorQuestsViewItem visitorQuestsViewItem = view.items[i];
				
				if (visitorQuestLogic.timer != null) {
					visitorQuestsViewItem.time      = visitorQuestLogic.refreshTime;
					visitorQuestsViewItem.skipPrice = visitorQuestLogic.PriceToSkip().value;
				}
			}
		}

		/// <summary>
		/// Only acts while the list is visible; each item ends up selected only if its idx equals
		/// visitorId, so every other item is unselected.
		/// </summary>
		public void OnSelectVisitor(int visitorId) {
			if (view.isVisible)
			{
				int itemsCount = view.items.Count;
				for (int i = 0; i < itemsCount; ++i)
				{
					View.UI.VisitorQuestsViewItem item = view.items[i];
					item.selected = visitorId == item.idx;
				}
			}
		}

		/// <summary>
		/// Fills the HUD visitor panel; persons that are not PersonVisitor are ignored. The
		/// assign-trainer button needs the feature enabled, an assignable visitor, some free
		/// trainer and a trainer with the quest's trainer level. The two "no trainer" hints only
		/// appear for unfinished quests of visitors who are not already trainer clients.
		/// </summary>
		private void UpdateVisitorInfo(Person person) {
			bool    trainersEnabled		= logic.trainers.canUseMyFeature.canUse;
			bool    anyTrainerAvailable = logic.trainers.availableSomeone;

			var pv	= person as Logic.Persons.PersonVisitor;
			var pvt = person as Logic.Persons.PersonTrainerClient;
			bool isTrainerClient = pvt != null;

			if (pv == null) {
				return;
			}

			gui.hud.personPanel.ShowVisitor();

			View.UI.HUD.VisitorPanel.HUDVisitorPanel visitorPanel = gui.hud.personPanel.visitor;

			var visitorQuestLogic = pv.visitorQuest;
			// A visitor without a quest is logged, and its panel is hidden instead of filled.
			if (visitorQuestLogic == null) {
				Debug.LogErrorFormat("Visitor id{0} {1} has no quest", pv.id, pv.name);
				visitorPanel.gameObject.SetActive(false);
				return;
			}

			bool trainerHasAppropriateSkill = logic.trainers.IsAvailableWithSkill(visitorQuestLogic.trainerLevel);

			visitorPanel.personName		 	= person.name;
			visitorPanel.portrait		 	= parent.characterInteractionProvider.GetPortrait(person.id);
			visitorPanel.btnAssignTrainerOn = trainersEnabled && pv.canAssignTrainer && anyTrainerAvailable && trainerHasAppropriateSkill;
			visitorPanel.workingWithTrainerOn = trainersEnabled && isTrainerClient;
			visitorPanel.btnTrainerNotAvailable = trainersEnabled && !anyTrainerAvailable && !isTrainerClient && !visitorQuestLogic.completed;
			visitorPanel.btnNotTrainerWithSkill = trainersEnabled && anyTrainerAvailable && !isTrainerClient && !visitorQuestLogic.completed && !trainerHasAppropriateSkill;

			// Trainer clients take the trainer panel's background and can be neither claimed nor
			// kicked; other visitors can be claimed once the quest is completed and kicked only
			// while idle.
			if (isTrainerClient) {
				visitorPanel.bgColor = gui.hud.personPanel.trainer.bgColor;
				visitorPanel.btnClaimOn = false;
				visitorPanel.btnKickOn =  false;
			} else {
				visitorPanel.bgColor = Color.white;
				visitorPanel.btnClaimOn = visitorQuestLogic.completed;
				visitorPanel.btnKickOn =  person.state == Data.Person.PersonState.Idle;
			}
			
			// The panel has three task slots, and slots past objectivesCount are marked empty; for
			// example, with 2 objectives, slots 0 and 1 are filled and slot 2 is empty.
			for (int j = 0; j < 3; j++) {
				VisitorQuestObjectiveLogic visitorQuestObjectiveLogic;
				
				if (j < visitorQuestLogic.objectivesCount) {
					visitorQuestObjectiveLogic = visitorQuestLogic.objectives[j];
					visitorPanel.tasks[j].empty = false;
					visitorPanel.tasks[j].tier = 0;
					
					// Exercise objectives show the exercise's own icon and tier; other objective
					// types show the state sprite for their exercise type, with tier 0.
					if (visitorQuestObjectiveLogic.type == Data.Quests.Visitor.VisitorQuestData.ObjectiveType.Exercise) {
						visitorPanel.tasks[j].exerciseSprite = SingletonResource<View.UI.GUICollections>.instance.exerciseSpritesList.array[visitorQuestObjectiveLogic.exercise.icon];
						visitorPanel.tasks[j].tier = visitorQuestObjectiveLogic.exercise.tier;
					} else {
						visitorPanel.tasks[j].exerciseSprite = SingletonResource<View.UI.GUICollections>.instance.stateSpritesList.array[View.UI.GUICollections.GetIconIdxForExerciseType(visitorQuestLogic.objectives[j].exerciseType)];
					}
					
					visitorPanel.tasks[j].txtCount = visitorQuestObjectiveLogic.progress;
					visitorPanel.tasks[j].done     = visitorQuestObjectiveLogic.completed;
				} else {
					visitorPanel.tasks[j].empty = true;
				}

				// Rewards use the selected equipment's info when a selected equipment id resolves
				// to an actor; otherwise they show the quest's base reward.
				IEquipmentActor equipmentActor = null;
				if (parent.equipmentInteractionProvider.selectedEquipmentId != Data.Estate.EquipmentData.InvalidId)
					equipmentActor = parent.equipmentInteractionProvider.GetEquipmentActor(parent.equipmentInteractionProvider.selectedEquipmentId);

				if (equipmentActor != null) {
					visitorPanel.rewards = visitorQuestLogic.CalculateEstimatedRewards(equipmentActor.equipmentInfo);
				} else {
					visitorPanel.rewards = new Logic.Quests.Base.QuestEstimatedRewards(visitorQuestLogic.reward);
				}
			}
		}

		/// <summary>
		/// Only the selection of a visitor fills the panel; deselection leaves the panel as it is.
		/// </summary>
		private void OnSetSelectionEvent(Person person, bool selected, bool focus) {
			if (person is PersonVisitor && selected)
			{
				UpdateVisitorInfo(person);
			}
		}

		private void OnCharacterSelected(Data.Person.Info.IPersonInfo personInfo, bool focus) {
			PersonSelectionChanged(personInfo.id, true);
		}

		private void OnCharacterDeselected(Data.Person.Info.IPersonInfo personInfo) {
			PersonSelectionChanged(personInfo.id, false);
		}

		/// <summary>
		/// Selecting and deselecting equipment both trigger the same refresh, because the estimated
		/// rewards depend on which equipment is selected.
		/// </summary>
		private void OnEquipmentSelected(int equipmentId, Data.Estate.Info.IEquipmentInfo equipmentInfo) {
			EquipmentSelectionChanged(equipmentId);
		}

		private void OnEquipmentDeselected(int equipmentId) {
			EquipmentSelectionChanged(equipmentId);
		}

		/// <summary>
		/// Null clicks are ignored. Once the first expand level is reached, the idx -1 entry opens
		/// the style window; any other item's idx is passed to SelectVisitorById.
		/// </summary>
		private void OnItemSelected(View.UI.VisitorQuestsViewItem item){
			if(item != null){
				string clubName = logic.roomManager.GetRoomNameOfType(RoomType.Club);
				bool firstExpandReached = logic.playerProfile.level >= logic.roomManager.roomCapacity.GetFirstExpandLevel(clubName);

				if(firstExpandReached && item.idx == -1)
				{
					gui.styleWindow.Show();
				}
				else
				{
					SelectVisitorById?.Invoke(item.idx);
				}
			}
		}

		/// <summary>
		/// The selected equipment affects the estimated rewards only for a selected item.
		/// Unselected items, or items with no resolvable equipment, get rewards computed with null
		/// equipment info.
		/// </summary>
		private void UpdateNormalModeItem(VisitorQuestLogic quest, View.UI.VisitorQuestsViewItem viewItem) {
			Data.Estate.Info.IEquipmentInfo equipmentInfo = null;
			if (parent.equipmentInteractionProvider.selectedEquipmentId != Data.Estate.EquipmentData.InvalidId && viewItem.selected) {
				IEquipmentActor equipmentActor = parent.equipmentInteractionProvider.GetEquipmentActor(parent.equipmentInteractionProvider.selectedEquipmentId);
				if (equipmentActor != null)
					equipmentInfo = equipmentActor.equipmentInfo;
			}
			
			viewItem.SetNormalMode(quest.objectivesCount, quest.objectivesCompleted, quest.CalculateEstimatedRewards(equipmentInfo));
		}
		
		/// <summary>
		/// Waits one frame, then sizes the list to the quest count. Timer-mode items get a
		/// countdown, a skip price and the quest's skip handler. All other items get their
		/// selection state from the current character, plus rewards, name, and the visitor id as
		/// idx. Clearing updateViewJob at the end lets scheduling and timer ticks run again.
		/// </summary>
		private IEnumerator UpdateViewJob() {
			yield return null;

			List<VisitorQuestLogic> visitorQuestsList = logic.quests;

			view.UpdateItemsCount(visitorQuestsList.Count);

			for (int i = 0; i < visitorQuestsList.Count; ++i) {
				VisitorQuestLogic      visitorQuestLogic = visitorQuestsList[i];
				View.UI.VisitorQuestsViewItem visitorQuestsViewItem = view.items[i];

				visitorQuestsViewItem.isTrainerClient = logic.trainers.IsTrainerClient(visitorQuestLogic.visitorId);
				if (visitorQuestLogic.timer != null) {
					visitorQuestsViewItem.SetTimerMode();
					visitorQuestsViewItem.time = visitorQuestLogic.refreshTime;
					visitorQuestsViewItem.skipPrice = visitorQuestLogic.PriceToSkip().value;
					visitorQuestsViewItem.skipHandler += visitorQuestLogic.OnTrySkipQuest;
				} else {
					// Selection is set before the rewards are computed, because
					// UpdateNormalModeItem only uses the selected equipment for selected items.
					visitorQuestsViewItem.selected = parent.characterInteractionProvider.selectedCharacterId == visitorQuestLogic.visitorId;
					UpdateNormalModeItem(visitorQuestLogic, visitorQuestsViewItem);
					visitorQuestsViewItem.visitorName = visitorQuestLogic.visitorName;
					visitorQuestsViewItem.idx = visitorQuestLogic.visitorId;
				}
			}

			UpdateStyleAndCapacity();
			
			updateViewJob = null;
		}

		/// <summary>
		/// Only while the list is visible: finds the first visitor item with this id, sets its
		/// selection, recomputes its rewards, and stops.
		/// </summary>
		private void PersonSelectionChanged(int personId, bool selected) {
			if (view.isVisible) {
				foreach (View.UI.VisitorQuestsViewItem visitorQuestsViewItem in view.items) {
					if ((visitorQuestsViewItem.itemType == View.UI.VisitorQuestsViewItemType.Visitor) && (visitorQuestsViewItem.idx == personId)) {
						visitorQuestsViewItem.selected = selected;
						var visitorQuestLogic = logic.GetVisitorQuest(personId);
						if (visitorQuestLogic != null) {
							UpdateNormalModeItem(visitorQuestLogic, visitorQuestsViewItem);
						}

						break;
					}
				}
			}
		}

		/// <summary>
		/// Only while the list is visible and a character is selected: recomputes rewards for every
		/// visitor item whose idx is the selected character's id.
		/// </summary>
		private void EquipmentSelectionChanged(int equipmentId) {
			if (view.isVisible && parent.characterInteractionProvider.selectedCharacterId != Data.Person.PersonData.InvalidId) {
				foreach (View.UI.VisitorQuestsViewItem visitorQuestsViewItem in view.items) {
					if ((visitorQuestsViewItem.itemType == View.UI.VisitorQuestsViewItemType.Visitor) && (visitorQuestsViewItem.idx == parent.characterInteractionProvider.selectedCharacterId)) {
						var visitorQuestLogic = logic.GetVisitorQuest(visitorQuestsViewItem.idx);
						if (visitorQuestLogic != null) {
							UpdateNormalModeItem  (visitorQuestLogic, visitorQuestsViewItem);
						}
					}
				}
			}
		}
	}
}

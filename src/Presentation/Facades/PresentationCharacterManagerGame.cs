/*
 * Game-mode character presenter that turns player input into requests on the character logic and
 * turns logic-side bridge events back into visuals. Clicks on characters, the floor, overhead
 * icons, the HUD visitor panel and confirm dialogs become select, move, claim, kick or skip
 * requests. Bridge events and base-class exercise and selection events rebuild per-character
 * overhead icons and show or hide the exercise selector and skip panels. Most HUD updates are
 * deferred with DelayedInvoke and then re-read the actor's current personInfo. A coroutine started
 * in Awake shows a skip-timer icon on the first queued ready-to-skip actor once no queued actor
 * has a visible icon.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using Core;
using Core.EventSystem;

using InspectorHelpers;

using View;
using View.UI;
using View.Actors;
using View.Rooms;
using BridgeBinder;


using View.UI.OverheadUI;
using View.UI.OverheadUI.Data;
using View.UI.OverheadUI.Components;

using Data;
using Data.Person;
using Data.Person.Info;
using Data.Quests;
using Data.Quests.Visitor;

using Logic.Persons;

using Logic.Quests.Base;
using Logic.Quests.Juicer;
using Logic.Quests.Visitor;

using PlayerProfileInformation;
using View.UI.HUD.VisitorPanel;

namespace Presentation.Facades
{
	/// <summary>
	/// Component placed once per object. It caches cursor instances in Awake, subscribes to HUD and
	/// base events in Awake and Start, and unsubscribes in OnDestroy.
	/// </summary>
	[AddComponentMenu("Kingdom/Presentation/Facades/Presentation Character Manager Game")]
	[DisallowMultipleComponent]
	public class PresentationCharacterManagerGame : PresentationCharacterManagerBase
	{
		/// <summary>
		/// Indexed by the integer value of CharacterCursorType. GetCursorInstance reads the
		/// matching slot of instancedCursors. A null prefab slot leaves a null cursor for that
		/// type.
		/// </summary>
		[Header("Selection cursor settings")]
		[ReorderableList(LabelsEnumType = typeof(CharacterCursorType))]
		[SerializeField]
		protected GameObject[] cursorPrefabs = null;
		[SerializeField]
		protected GameObject moveDestinationCursorPrefab = null;

		/// <summary>
		/// Built in Awake with the same length as cursorPrefabs, so index i here always belongs to
		/// prefab slot i. It stays null when cursorPrefabs is null.
		/// </summary>
		private GameObject[] instancedCursors = null;
		/// <summary>
		/// Single reused marker. Each accepted floor click re-parents it under the selected
		/// character's room object.
		/// </summary>
		private GameObject moveDestinationCursorInstance = null;

		[Header("Characters setup settings")]
		[Tooltip("Time (in seconds) after which to hide 'Angry' Overhead UI icons after refusing exercise.")]
		[SerializeField]
		protected float exerciseRefusedAngryIconDisplayTime = 2.0f;
		/// <summary>
		/// Used both as the Happy icon's autoHideDelay and as the delay before the overhead UI is
		/// rebuilt, so the rebuild happens once the icon has faded.
		/// </summary>
		[SerializeField]
		protected float exerciseStartHappyIconDisplayTime = 2.0f;
		/// <summary>
		/// Pause between passes of ReadyToSkipProcessingJob. A value of zero or less makes the job
		/// check every frame.
		/// </summary>
		[SerializeField]
		protected float readyToSkipSwitchingLagTime = 4.0f;

		[Header("Overhead UI")]
		[SerializeField]
		protected JuicerOrderIcon.Holder juicerOrderIcon = new JuicerOrderIcon.Holder();

		/// <summary>
		/// FIFO-style queue of actors waiting for the skip-timer icon; only element 0 is ever
		/// shown. Entries leave it only through DestroyCharacterRequest and EndExerciseRequest.
		/// </summary>
		private readonly List<ICharacterActor> readyToSkipActors = new List<ICharacterActor>(32);
		/// <summary>
		/// Kept in a field so Start and OnDestroy add and remove the same delegate on the debug
		/// button.
		/// </summary>
		private UnityEngine.Events.UnityAction createSportsman;

		protected void Awake()
		{
			base.Awake();

			//Создаём префабы в кэше
			if (cursorPrefabs != null)
			{
				// Each non-null prefab is instantiated once, parented with worldPositionStays
				// false so its local transform is kept, and hidden until a caller activates it.
				instancedCursors = new GameObject[cursorPrefabs.Length];
				for (int i = 0; i < cursorPrefabs.Length; i++)
				{
					if (cursorPrefabs[i] != null)
					{
						instancedCursors[i] = GameObject.Instantiate(cursorPrefabs[i]);
						instancedCursors[i].transform.SetParent(transform, false);
						instancedCursors[i].SetActive(false);
					}
				}
			}
			if (moveDestinationCursorPrefab != null)
			{
				moveDestinationCursorInstance = GameObject.Instantiate(moveDestinationCursorPrefab);
				moveDestinationCursorInstance.transform.SetParent(transform, false);
				moveDestinationCursorInstance.SetActive(false);
			}

			// Without a club interaction provider, floor clicks are never routed to
			// OnFloorPointerClick, so click-to-move is unavailable.
			if (clubInteractionProvider != null)
			{
				clubInteractionProvider.onFloorPointerClick += OnFloorPointerClick;
			}

            //Subscribe to visitor panel events
			HUDVisitorPanel visitorPanel = gui.hud.personPanel.visitor;
			// Assigning with = replaces any handler previously set on the panel rather than adding
			// to it.
			visitorPanel.Init(this);
			gui.hud.sportsmanPanel.Init(this);
			visitorPanel.OnClaimRequest = OnVisitorPanelClaimVisitorQuest;
			visitorPanel.OnKickRequest = KickSelectedVisitor;

			// These base-class events are raised by SendCharacterSelectedEvent and related calls;
			// the handlers at the end of the class update the HUD from them.
			onCharacterSelected += OnCharacterSelected_HUDUpdate;
			onCharacterDeselected += OnCharacterDeselected_HUDUpdate;

			onStartExercise += OnStartExercise_HUDUpdate;
			onSwitchExercise += OnSwitchExercise_HUDUpdate;
			onEndExercise += OnEndExercise_HUDUpdate;

			// Created here once so the Workout branch of UpdateOverheadUI can attach it without
			// allocating a new icon per refresh.
			juicerOrderIcon.Instantiate(null, true);
            // Runs for the component's lifetime; Unity stops it when the GameObject is destroyed.
            StartCoroutine(ReadyToSkipProcessingJob());
		}

		/// <summary>
		/// Start runs after every Awake, so base setup and the gui references used here are already
		/// in place.
		/// </summary>
		protected void Start()
		{
			base.Start();
			//Окошко должно исчезнуть, если сверху появилось какое-либо другое окошко
			gui.windows.OnWindowOpened_Callback += OnWindowOpened;

			// Debug-view button that asks the sportsmen logic to create a sportsman.
			createSportsman = logic.sportsmen.Debug_CreateSportsman;
			gui.dbgView.btnAddSportsman.onClick.AddListener(createSportsman);
		}

		/// <summary>
		/// The HUD panels are hidden so they do not keep showing data from characters this
		/// presenter no longer drives.
		/// </summary>
		protected void OnDestroy()
		{
			base.OnDestroy();

			gui.hud.skipPanel.Hide();
			gui.hud.exerciseSelectorPanel.Hide();
			gui.hud.personPanel.OnCharacterDeselected();

			onCharacterSelected -= OnCharacterSelected_HUDUpdate;
			onCharacterDeselected -= OnCharacterDeselected_HUDUpdate;

			onStartExercise -= OnStartExercise_HUDUpdate;
			onSwitchExercise -= OnSwitchExercise_HUDUpdate;

			if (clubInteractionProvider != null)
			{
				clubInteractionProvider.onFloorPointerClick -= OnFloorPointerClick;
			}
			gui.windows.OnWindowOpened_Callback -= OnWindowOpened;
			gui.dbgView.btnAddSportsman.onClick.RemoveListener(createSportsman);
		}

		/// <summary>
		/// May return null when the type has no cached cursor.
		/// </summary>
		public override GameObject GetCursorObject(CharacterCursorType type)
		{
			return GetCursorInstance(type);
		}

		/// <summary>
		/// These request forwarders do nothing, or return false, when no logic is bound.
		/// </summary>
		public override void KickVisitor(int id)
		{
			if (logic != null) logic.KickRequest(id);
		}

		public override void ClaimQuest(int id)
		{
			if (logic != null) logic.ClaimQuestRequest(id);
		}

		/// <summary>
		/// The return value is the logic's answer; visual selection happens later, when
		/// CharacterSelectionEvent arrives.
		/// </summary>
		public override bool SelectCharacter(int id)
		{
			if (logic != null)
			{
				return logic.SelectCharacterRequest(id);
			}

			return false;
		}

		public override void DeselectCharacter(int id)
		{
			if (logic != null)
			{
				logic.DeselectCharacterIfSelectedRequest(id);
			}
		}

		/// <summary>
		/// Bridge callback that applies a selection change. It marks the actor, raises the base
		/// selected or deselected event that drives the HUD handlers below, and focuses the camera
		/// when asked. It then rebuilds the overhead icon, because frontIcon depends on which
		/// character is selected. The HUD is notified even when the id has no actor.
		/// </summary>
		[BindBridgeEvent("CharacterSelectionEvent")]
		private void OnCharacterSelectionEvent(int id, bool selected, bool focus)
		{
			ICharacterActor charActor;
			if (actors.TryGetValue(id, out charActor))
			{
				if (selected)
				{
					charActor.SetSelection(true);
					SendCharacterSelectedEvent(charActor.personInfo, focus);
					if (focus) cameraController.FocusCameraOnWorldPosition(charActor.position);
				}
				else
				{
					charActor.SetSelection(false);
					SendCharacterDeselectedEvent(charActor.personInfo);
				}

				UpdateOverheadUI(charActor);
			}

			gui.hud.OnPersonSelection();
		}

		/// <summary>
		/// Shows a fading Angry icon, stops the actor and queues a refuse emote. After the same
		/// display time, UpdateOverheadUIAfterDelayJob restores the icon that matches the actor's
		/// state.
		/// </summary>
		[BindBridgeEvent("CharacterRefusedExerciseEvent")]
		private void OnCharacterRefusedExerciseEvent(int id, int equipmentId, int exerciseId)
		{
			ICharacterActor charActor;
			if (actors.TryGetValue(id, out charActor))
			{
				var overheadIcon = new OverheadIconInstanceHolder<AnimatedActionIcon>(characterOverheadFadingIconPrefab);
				OverheadUIDataCharacter data = new OverheadUIDataCharacter();

				overheadIcon.icon.autoHideDelay = exerciseRefusedAngryIconDisplayTime;
				data.state = OverheadUIDataCharacter.State.Angry;
				data.ApplyData(overheadIcon.instance);

				// The refusal icon is informational, so any click listeners on the new instance
				// are cleared.
				overheadIcon.instance.onClick.RemoveAllListeners();

				// The icon is drawn in front only when the refusing character is the selected one.
				overheadIcon.icon.frontIcon = id == logic.selectedCharacterId;

				overheadIcon.instance.animationType = AnimatedActionIcon.AnimationType.VerticalFading;
				charActor.SetOverheadUIIcon(overheadIcon, true);

				charActor.StopMovement();
				charActor.QueuePlayEmoteAnimation(AnimationSocial.Refuse, 1, true);

				StartCoroutine(UpdateOverheadUIAfterDelayJob(id, exerciseRefusedAngryIconDisplayTime));
			}
		}

		/// <summary>
		/// Players at level 1 or below never get ready-to-skip tracking. Otherwise, only actors
		/// whose room name equals the setup name of the Club-type room are queued. The coroutine
		/// decides when the icon actually appears.
		/// </summary>
		[BindBridgeEvent("CharacterReadyToSkipExerciseEvent")]
		private void OnCharacterReadyToSkipExerciseEvent(int id, int equipmentId, int exerciseId)
		{
			if(playerProfileInteractionProvider.level <= 1)  return;

			ICharacterActor charActor;
			if (actors.TryGetValue(id, out charActor))
			{
				if(charActor.personInfo.roomName == clubInteractionProvider.GetRoomOfType(Data.Room.RoomType.Club).roomConductor.roomSetupDataInfo.name)
				{
					readyToSkipActors.Add(charActor);
					Debug.LogFormat("Add actor {0} to ready to skip list", charActor.personInfo.name);
				}
			}
		}

		/// <summary>
		/// Same pattern as the refusal handler, but with a Happy icon, no emote and its own display
		/// time.
		/// </summary>
		[BindBridgeEvent("CharacterSchedulePendingExerciseEvent")]
		private void OnCharacterSchedulePendingExerciseEvent(int id, int equipmentId, int exerciseId, ExerciseInitiator initiator, TimeSpan duration)
		{
			ICharacterActor charActor;
			if (actors.TryGetValue(id, out charActor))
			{
				var overheadIcon = new OverheadIconInstanceHolder<AnimatedActionIcon>(characterOverheadFadingIconPrefab);
				OverheadUIDataCharacter data = new OverheadUIDataCharacter();

				overheadIcon.icon.autoHideDelay = exerciseStartHappyIconDisplayTime;
				data.state = OverheadUIDataCharacter.State.Happy;
				data.ApplyData(overheadIcon.instance);
				overheadIcon.instance.animationType = AnimatedActionIcon.AnimationType.VerticalFading;

				overheadIcon.instance.onClick.RemoveAllListeners();

				overheadIcon.icon.frontIcon = id == logic.selectedCharacterId;

				charActor.SetOverheadUIIcon(overheadIcon, true);

				StartCoroutine(UpdateOverheadUIAfterDelayJob(id, exerciseStartHappyIconDisplayTime));
			}
		}

		[BindBridgeEvent("CharacterSwitchPendingExerciseEvent")]
		private void OnCharacterSwitchPendingExerciseEvent(int id, int exerciseId, TimeSpan duration)
		{
			UpdateOverheadUI(id);
		}

		[BindBridgeEvent("CharacterCancelPendingExerciseEvent")]
		private void OnCharacterCancelPendingExerciseEvent(int id, int equipmentId)
		{
			UpdateOverheadUI(id);
		}

		/// <summary>
		/// The old icon is removed at once, and the rebuild is deferred through DelayedInvoke
		/// instead of running inside this event.
		/// </summary>
		[BindBridgeEvent("CharacterLevelUpEvent")]
		private void OnCharacterLevelUpEvent(int id, int newLevel)
		{
			ICharacterActor charActor;
			if (actors.TryGetValue(id, out charActor))
			{
				charActor.RemoveOverheadUIIcon();
				DelayedInvoke(() => UpdateOverheadUI(id));
			}
		}

		#region def 'On Character Click' handler override

		/// <summary>
		/// While a PopUp window is current, character clicks are ignored.
		/// </summary>
		protected override void OnCharacterClick(int actorId, PointerEventData eventData)
		{
			if (gui.windows.GetCurrentType() == WindowTypes.PopUp) return;

			if (logic != null)
			{
				logic.SelectCharacterRequest(actorId);
			}
		}

		#endregion

		/// <summary>
		/// Trainer clients use their own icon prefab; every other person type uses the standard
		/// one.
		/// </summary>
		private OverheadIconInstanceHolder<SingleActionIcon> OverheadIconHolderForPerson(IPersonInfo personInfo)
		{
			if(personInfo is IPersonTrainerClientInfo)
				return new OverheadIconInstanceHolder<SingleActionIcon>(charTrainClientOverheadIconPrefab);
			
			return new OverheadIconInstanceHolder<SingleActionIcon>(characterOverheadIconPrefab);
		}

		/// <summary>
		/// Maps the person's state, type and quest data to one overhead icon, or to none. Each
		/// branch either removes the icon, leaves the current one untouched, or builds a new one
		/// and attaches it with SetOverheadUIIcon.
		/// </summary>
		protected override void UpdateOverheadUI(ICharacterActor actor)
		{
			IPersonInfo personInfo = actor.personInfo;
			int actorId = actor.id;

			//Удалять overhead ui icon, если его не нужно отображать, или установить правильную иконку в зависимости от ситуации
			switch (personInfo.state)
			{
				// Juicers keep their icon while entering; everyone else loses it.
				case PersonState.Entering:
					if(personInfo is IPersonJuicerInfo)
						break; //Don't remove juicer quest icon
					actor.RemoveOverheadUIIcon();
					break;
				case PersonState.Idle:
					// Visitors always lose their old icon and get a new one only if they have a
					// quest. A trainer client whose quest is InProgress gets none. Trainers fall
					// into an empty branch, so their current icon is left as is.
					if (personInfo is IPersonVisitorInfo)  //visitors & trainer clients
					{
						actor.RemoveOverheadUIIcon();
						QuestStage? questStageNullable = logic.GetQuestStage(actor.id);
						if (questStageNullable.HasValue)
						{
                            if(personInfo is IPersonTrainerClientInfo)
							{
								if(questStageNullable.Value == QuestStage.InProgress) 
									break; 
							}

							OverheadIconInstanceHolder<SingleActionIcon> overheadIcon = OverheadIconHolderForPerson(personInfo);

							OverheadUIDataCharacter data = new OverheadUIDataCharacter();

							// New maps to Question. Completed maps to BecameSportsmen when the
							// reward type is BecameSportsmen, otherwise to Gold. InProgress maps
							// according to the current objective.
							switch (questStageNullable.Value)
							{
								case QuestStage.New:
									data.state = OverheadUIDataCharacter.State.Question;
									data.level = 0;
									break;
								case QuestStage.Completed:
									VisitorQuestLogic vQuest = questsInteractionProvider.GetVisitorQuest(actor.id);
									if(vQuest != null && vQuest.reward.rewardType == QuestRewardType.BecameSportsmen)
										data.state = OverheadUIDataCharacter.State.BecameSportsmen;
									else
										data.state = OverheadUIDataCharacter.State.Gold;
									break;
								case QuestStage.InProgress:
									// With no objective data the icon falls back to Gold.
									Data.Quests.Visitor.VisitorQuestObjectiveData objectiveData = logic.GetVisitorQuestCurrentObjectiveData(actor.id);
									if(objectiveData == null)
									{
										data.state = OverheadUIDataCharacter.State.Gold;
										data.level = 0;
									}
									else
									{
										if (objectiveData.type == Data.Quests.Visitor.VisitorQuestType.Exercise)
										{
											data.state = OverheadUIDataCharacter.State.Desire;
											data.actionIcon = objectiveData.exercise.icon;
											data.level = objectiveData.exercise.tier;
										}
										else if (objectiveData.type == Data.Quests.Visitor.VisitorQuestType.Stats)
										{
                                            switch(objectiveData.exerciseType)
											{
                                                case ExersiseType.Arms:  data.state = OverheadUIDataCharacter.State.Arms;  break;
                                                case ExersiseType.Cardio:  data.state = OverheadUIDataCharacter.State.Cardio;  break;
                                                case ExersiseType.Legs:  data.state = OverheadUIDataCharacter.State.Legs;  break;
                                                case ExersiseType.Torso:  data.state = OverheadUIDataCharacter.State.Torso;  break;
											}

											// Example: iterationsGoal 10 and iterationsDone 7
											// gives statRemaining 3.
											data.statRemaining = objectiveData.iterationsGoal - objectiveData.iterationsDone;
											data.level = 0;
										}
										else
										{
											// Objective types other than Exercise and Stats show
											// Angry.
											data.state = OverheadUIDataCharacter.State.Angry;
										}
									}
									break;
							}

							data.ApplyData(overheadIcon.instance);

							// Clicking the icon selects the actor and tries to claim its quest,
							// via OnOverheadUIClickSelectCharacter.
							overheadIcon.instance.onClick.RemoveAllListeners();
							overheadIcon.instance.onClick.AddListener(() => OnOverheadUIClickSelectCharacter(actorId));
							overheadIcon.icon.frontIcon = actorId == logic.selectedCharacterId;

							actor.SetOverheadUIIcon(overheadIcon, true);
						}
					}
                    else if(personInfo is IPersonTrainerInfo)
                    {

                    }
					else //juicers & sportsmen
					{
						actor.RemoveOverheadUIIcon();
					}
					break;
				// Persons of other types lose their icon when leaving.
				case PersonState.Leaving:
					if(personInfo is IPersonVisitorInfo || personInfo is IPersonTrainerClientInfo)
						break; //Don't remove gold status for leaving visitor
					actor.RemoveOverheadUIIcon();
					break;
				// The icon is always cleared first. Visitors then get Gold, BecameSportsmen or
				// Complete depending on their quest, and trainer clients get an icon only when
				// their quest is Completed. Juicers get Gold only on a Completed quest. Sportsmen
				// always get Complete, built from the standard prefab.
				case PersonState.ExerciseComplete:
					actor.RemoveOverheadUIIcon();

					//тренер имеет свой icon на окончании exercise
					if(personInfo is IPersonVisitorInfo)
					{
						QuestStage? questStageNullable = logic.GetQuestStage(actor.id);
						if(questStageNullable.HasValue)
						{
                            if(personInfo is IPersonTrainerClientInfo)
							{
								if(questStageNullable.Value != QuestStage.Completed) 
									break; 
							}

							OverheadIconInstanceHolder<SingleActionIcon> overheadIcon = OverheadIconHolderForPerson(personInfo);

							OverheadUIDataCharacter data = new OverheadUIDataCharacter();

							if (questStageNullable.Value == QuestStage.Completed)
							{
								VisitorQuestLogic vQuest = questsInteractionProvider.GetVisitorQuest(actor.id);
								if(vQuest != null && vQuest.reward.rewardType == QuestRewardType.BecameSportsmen)
									data.state = OverheadUIDataCharacter.State.BecameSportsmen;
								else
									data.state = OverheadUIDataCharacter.State.Gold;
							}
							else
							{
								data.state = OverheadUIDataCharacter.State.Complete;
							}

							data.ApplyData(overheadIcon.instance);

							overheadIcon.instance.onClick.AddListener(() => OnOverheadUIClickSelectCharacter(actorId));
							overheadIcon.icon.frontIcon = actorId == logic.selectedCharacterId;

							actor.SetOverheadUIIcon(overheadIcon, true);
						}
					}
					else if(personInfo is IPersonJuicerInfo)
					{
						QuestStage? questStageNullable = logic.GetQuestStage(actor.id);
						if(questStageNullable.HasValue)
						{
							if(questStageNullable.Value == QuestStage.Completed)
							{
								OverheadIconInstanceHolder<SingleActionIcon> overheadIcon = OverheadIconHolderForPerson(personInfo);
							
								OverheadUIDataCharacter data = new OverheadUIDataCharacter();

								data.state = OverheadUIDataCharacter.State.Gold;
					
								data.ApplyData(overheadIcon.instance);

								overheadIcon.instance.onClick.AddListener(() => OnOverheadUIClickSelectCharacter(actorId));
								overheadIcon.icon.frontIcon = actorId == logic.selectedCharacterId;

								actor.SetOverheadUIIcon(overheadIcon, true);
							}
						}
					}
					else if(personInfo is IPersonSportsmanInfo)
					{
						OverheadIconInstanceHolder<SingleActionIcon> overheadIcon = new OverheadIconInstanceHolder<SingleActionIcon>(characterOverheadIconPrefab);
							
						OverheadUIDataCharacter data = new OverheadUIDataCharacter();

						data.state = OverheadUIDataCharacter.State.Complete;
					
						data.ApplyData(overheadIcon.instance);

						overheadIcon.instance.onClick.AddListener(() => OnOverheadUIClickSelectCharacter(actorId));

						overheadIcon.icon.frontIcon = actorId == logic.selectedCharacterId;

						actor.SetOverheadUIIcon(overheadIcon, true);
					}
					
					break;
				// No change in these states, so any icon set earlier, such as the fading Happy
				// icon, stays.
				case PersonState.WorkoutPending:
					break;
				// Only juicers are handled in Workout; other types keep their icon. A selected
				// juicer with an unfinished quest shows the shared order icon in front. An
				// unselected juicer shows Question for a new quest, or a shaking TimequestNew icon
				// when the quest is ready to complete.
				case PersonState.Workout:
					if(personInfo is IPersonJuicerInfo)
					{
						actor.RemoveOverheadUIIcon();

						JuiceQuestLogic jQuest = questsInteractionProvider.GetJuiceQuest(actor.id);
						if(jQuest != null)
						{
							if(actorId == logic.selectedCharacterId)
							{
								if(!jQuest.completed)
								{
									juicerOrderIcon.icon.frontIcon = true;
									actor.SetOverheadUIIcon(juicerOrderIcon, true);
								}
							}
							else
							{
								if (jQuest.isNew)
								{
									OverheadUIDataCharacter data = new OverheadUIDataCharacter { state = OverheadUIDataCharacter.State.Question };
									OverheadIconInstanceHolder<SingleActionIcon> overheadIcon = OverheadIconHolderForPerson(personInfo);
									data.ApplyData(overheadIcon.instance);
									overheadIcon.icon.frontIcon = false;
									overheadIcon.instance.onClick.AddListener(() => OnOverheadUIClickSelectCharacter(actorId));
									actor.SetOverheadUIIcon(overheadIcon, true);
								}
								else if (!jQuest.completed && jQuest.readyToComplete)
								{
									OverheadUIDataCharacter data = new OverheadUIDataCharacter { state = OverheadUIDataCharacter.State.TimequestNew };
									var overheadIcon = new OverheadIconInstanceHolder<SingleActionAnimatedIcon>(characterOverheadAnimatedIconPrefab);
									data.ApplyData(overheadIcon.instance);
									overheadIcon.icon.frontIcon = false;
									overheadIcon.icon.scaleRatio = 1.0f;

									overheadIcon.instance.onClick.AddListener(() => OnOverheadUIClickSelectCharacter(actorId));
									actor.SetOverheadUIIcon(overheadIcon, true);
									// The shaking animation is set on the icon the actor now
									// holds, after it has been attached.
									actor.overheadUIIcon.GetComponent<SingleActionAnimatedIcon>().curAnimation = SingleActionAnimatedIcon.Animations.Shaking;
								}
							}

							// Checked after the branches above, so when the quest was completed by
							// the current workout exercise, Gold replaces whatever they attached.
							if(jQuest.completed && jQuest.exerciseCompleteId == personInfo.workoutExercise.id)
							{
								OverheadUIDataCharacter data = new OverheadUIDataCharacter { state = OverheadUIDataCharacter.State.Gold };
								OverheadIconInstanceHolder<SingleActionIcon> overheadIcon = OverheadIconHolderForPerson(personInfo);
								data.ApplyData(overheadIcon.instance);
								overheadIcon.icon.frontIcon = false;
								overheadIcon.instance.onClick.AddListener(() => OnOverheadUIClickSelectCharacter(actorId));
								actor.SetOverheadUIIcon(overheadIcon, true);
							}
						}
					}

					break;
				case PersonState.InQueue:
					break;
				case PersonState.Sentenced:
					actor.RemoveOverheadUIIcon();
					break;
				// Trainers get a Bored icon. Clicking it shows a 2-second hint, and the hint's
				// callback re-runs showIconAction to bring the Bored icon back.
				case PersonState.Refused:
					actor.RemoveOverheadUIIcon();
					if(personInfo is IPersonTrainerInfo)
					{
						int id = actor.id;

						// Declared before assignment so the lambda can refer to itself from inside
						// the hint callback.
						System.Action showIconAction=null;
						showIconAction = ()=>{
							// The action may run later, from the hint callback, so it re-checks
							// that this component still exists and re-fetches the actor by id. It
							// draws the icon only while the actor is still Refused.
							if(this != null && gameObject != null)
							{
								ICharacterActor actor2;
								if(actors.TryGetValue(id, out actor2) && actor2.personInfo.state == Data.Person.PersonState.Refused)
								{
									OverheadUIDataCharacter data = new OverheadUIDataCharacter { state = OverheadUIDataCharacter.State.Bored };
									OverheadIconInstanceHolder<SingleActionIcon> overheadIcon = OverheadIconHolderForPerson(actor2.personInfo);
									data.ApplyData(overheadIcon.instance);
									overheadIcon.icon.frontIcon = false;
									overheadIcon.instance.onClick.AddListener(() => ShowHintOverheadUIIcon(actor2, Loc.Get("TrainerCannotTrainOrSupportHint"), 2f, () => showIconAction()));
									actor2.SetOverheadUIIcon(overheadIcon, true);
								}
							}
						};
						showIconAction();					
					}
					break;
			}
		}

		/// <summary>
		/// The actor is dropped from the ready-to-skip queue before the base destroys it, so the
		/// coroutine never touches a removed actor.
		/// </summary>
		public override void DestroyCharacterRequest(int id)
		{
			ICharacterActor charActor;
			if(actors.TryGetValue(id, out charActor))
			{
				if(readyToSkipActors.Contains(charActor))
				{
					readyToSkipActors.Remove(charActor);
				}
			}

			base.DestroyCharacterRequest(id);
		}

		/// <summary>
		/// Once an exercise ends there is nothing left to skip, so the actor leaves the queue after
		/// the base has handled the end.
		/// </summary>
		public override void EndExerciseRequest(int id, int equipmentId, Data.Exercise exercise, ExerciseInitiator initiator, ExerciseFlags flags)
		{
			base.EndExerciseRequest(id, equipmentId, exercise, initiator, flags);

			ICharacterActor charActor;
			if(actors.TryGetValue(id, out charActor))
			{
				if(readyToSkipActors.Contains(charActor))
				{
					readyToSkipActors.Remove(charActor);
				}
			}
		}

		/// <summary>
		/// A trainer that enters and has an actor is auto-selected.
		/// </summary>
		protected override void OnTrainerEnter(int id)
		{
			ICharacterActor charActor;
			if (actors.TryGetValue(id, out charActor))
			{
				SelectCharacter(id);
			}
		}

		//! Костыльный способ отображения состояния 'в ожидании гостя для готового к пропуску'
		private void SetReadyToSkipOverhead(ICharacterActor actor)
		{
			// Shows a jumping timer icon, always drawn in front, whose click requests a skip for
			// this id. It then announces the display through CharacterShowReadyToSkipOverhead.
			int id = actor.id;

			var overheadIcon = new OverheadIconInstanceHolder<AnimatedActionIcon>(characterOverheadFadingIconPrefab);
			OverheadUIDataCharacter data = new OverheadUIDataCharacter();

			data.state = OverheadUIDataCharacter.State.Timer;
			data.ApplyData(overheadIcon.instance);
			overheadIcon.instance.animationType = AnimatedActionIcon.AnimationType.JumpingTimer;

			overheadIcon.instance.onClick.RemoveAllListeners();
			overheadIcon.instance.onClick.AddListener(() => logic.SkipExerciseRequest(id));

			overheadIcon.icon.frontIcon = true;
			actor.SetOverheadUIIcon(overheadIcon, true);

            Logic.Persons.Events.CharacterShowReadyToSkipOverhead.Send(actor.personInfo);
		}

		/// <summary>
		/// PersonData.InvalidId is passed, so whatever character is selected gets deselected.
		/// </summary>
		private void OnWindowOpened(bool isModal, bool hideOverheadUI)
		{
			//Только модальные окошки
			if(isModal || hideOverheadUI) logic.DeselectCharacterIfSelectedRequest(PersonData.InvalidId);
		}

		#region 'On floor pointer click' handler

		/// <summary>
		/// Moves the selected character to the clicked floor point. The raycast hit is reduced to
		/// an XZ offset from the active room's origin. Example: hit (12, 0, 7) with the room at
		/// (10, 0, 5) gives an offset of (2, 2), which the coords mapper rounds into room
		/// coordinates. The move request needs an active room with a conductor, bound logic and a
		/// selection.
		/// </summary>
		private void OnFloorPointerClick(PointerEventData eventData, string roomName)
		{
			if (gui.windows.GetCurrentType() == WindowTypes.PopUp) return;

			IRoomView currentPlayerRoom = clubInteractionProvider.activeRoom; 
			if (currentPlayerRoom != null && currentPlayerRoom.roomConductor != null && logic != null && logic.hasSelection)
			{
				ICharacterActor charActor;
				if (actors.TryGetValue(logic.selectedCharacterId, out charActor))
				{
					Vector3 worldPos = eventData.pointerPressRaycast.worldPosition;

					Vector2 roomPos = new Vector2(currentPlayerRoom.roomObject.transform.position.x, 
												  currentPlayerRoom.roomObject.transform.position.z);
					Vector2 pos2d = new Vector2(worldPos.x, worldPos.z);

					Vector2 dif = pos2d - roomPos;

					if (logic.MoveCharacterRequest(logic.selectedCharacterId, currentPlayerRoom.roomConductor.coordsMapper.ConvertPositionToRoomCoordinatesRounded(dif)))
					{
						if (moveDestinationCursorInstance != null)
						{
							// The marker is placed at the same offset, in local space, under the
							// selected character's room object. Toggling it off and on makes it
							// run its OnDisable and OnEnable again.
							Vector3 charactersPos = new Vector3(dif.x, 0.0f, dif.y);
							moveDestinationCursorInstance.SetActive(false);
							moveDestinationCursorInstance.transform.SetParent(charActor.roomConductor.roomObject.transform, false);
							moveDestinationCursorInstance.transform.localPosition = charactersPos;
							moveDestinationCursorInstance.SetActive(true);
						}
					}
				}
			}
		}

		#endregion




		#region 'On Overhead UI Click' handlers

		/// <summary>
		/// Selects the actor if it is not already selected, then claims its quest. A completed
		/// BecameSportsmen quest is not claimed while the sportsmen roster is full. In that case a
		/// dialog offers to expand the limit on confirm, or to kick the visitor on cancel.
		/// </summary>
		private void OnOverheadUIClickSelectCharacter(int actorId)
		{
			VisitorQuestLogic vQuest = questsInteractionProvider.GetVisitorQuest(actorId);

			if(logic.selectedCharacterId != actorId) logic.SelectCharacterRequest(actorId);
			if(vQuest != null && vQuest.completed)
			{
				//Условие отказа принятия медали за статусы атлета
				if(vQuest.reward.rewardType == QuestRewardType.BecameSportsmen && !logic.sportsmen.CanAdd())
				{
					gui.confirmWnd.OnCantAddSportsmen("idKick");
					gui.confirmWnd.OnConfirm = logic.sportsmen.ShowExpandMemebersLimit;
					gui.confirmWnd.OnCancel = () => OnKickVisitorById(actorId);
					return;
				}
			}

			logic.ClaimQuestRequest(actorId);
		}

		/// <summary>
		/// Used as the skip action of the skip panel.
		/// </summary>
		private void OnOverheadUIClickSkipExercise(int actorId)
		{
			//Пропустить exercise
			logic.SkipExerciseRequest(actorId);
		}

		#endregion

		/// <summary>
		/// Bounds-checked lookup. Example: with 3 cached slots, type value 2 returns slot 2, and
		/// value 3 returns null.
		/// </summary>
		private GameObject GetCursorInstance(CharacterCursorType type)
		{
			//Setup cursor visuals
			int index = (int)type;
			if (index >= 0 && index < instancedCursors.Length)
			{
				return instancedCursors[index];
			}

			return null;
		}
	//--------------------------------------------------------------------------
		private void OnKickVisitorById(int id)
		{
			// Selects first, because KickSelectedVisitor acts on whatever character is currently
			// selected.
			logic.SelectCharacterRequest(id);
			KickSelectedVisitor();
		}

		private void KickSelectedVisitor()
        {
			// The id is captured when the dialog opens, so a later selection change does not
			// change who gets kicked. InvalidId makes the confirm do nothing.
			int selectedCharId = characterInteractionProvider.selectedCharacterId;
			gui.confirmWnd.OnCustom(Loc.Get("confirmSkipVisitorHeader"), Loc.Get("confirmSkipVisitorMessage"), null, true, null, -1);
			gui.confirmWnd.OnConfirm = ()=>{ if (selectedCharId != PersonData.InvalidId) characterInteractionProvider.KickVisitor(selectedCharId); };
        }

        /// <summary>
        /// Claims the quest of the selected character, if one is selected.
        /// </summary>
        private void OnVisitorPanelClaimVisitorQuest()
        {
            if(logic.selectedCharacterId != PersonData.InvalidId)
                logic.ClaimQuestRequest(logic.selectedCharacterId);
        }
        //----------------------------------------------------------------------
        private IEnumerator ReadyToSkipProcessingJob()
        {
            // On each pass, if the queue is non-empty and no queued actor has a visible icon, it
            // gives the first actor the timer icon. The shown actor stays queued, so while its
            // icon remains visible no other actor gets one. It then waits
            // readyToSkipSwitchingLagTime, for example 4 seconds, or one frame when that time is
            // zero or less.
            while(true)
            {
                if(readyToSkipActors.Any() && readyToSkipActors.All(i => i.overheadUIIcon == null || !i.overheadUIIcon.visible))
                {
                    SetReadyToSkipOverhead(readyToSkipActors[0]);
                }
                
                if(readyToSkipSwitchingLagTime > 0.0f)
                    yield return new WaitForSeconds(readyToSkipSwitchingLagTime);
                else
                    yield return null;
            }
        }
        
        /// <summary>
        /// Juicers get the panel only when their quest stage is Completed and their current workout
        /// exercise is the quest's exercise; all other persons always get it. The cost callback
        /// receives the remaining seconds. ForBucks and ForBucksNoFree are free during the tutorial
        /// and otherwise use the dynamic price; ForFree and unknown types are 0.
        /// </summary>
        private void ShowSkipPanel(IPersonInfo personInfo)
		{
			bool display = false;

			if(personInfo is IPersonJuicerInfo)
			{
				QuestStage? jQuestStageNullable = logic.GetQuestStage(personInfo.id);
				if(jQuestStageNullable.HasValue && jQuestStageNullable.Value == QuestStage.Completed)
				{
					Logic.Quests.Juicer.JuiceQuestLogic jQuest = questsInteractionProvider.GetJuiceQuest(personInfo.id);
					if(jQuest != null && personInfo.workoutExercise != null && personInfo.workoutExercise.id == jQuest.exerciseId)
					{
						display = true;
					}
				}
			}
			else
			{
				display = true;
			}

			if(display)
			{
                // Copied into locals so the panel callbacks use the values from display time. The
                // panel closes itself once another character is selected.
                Data.Exercise.InterruptType interruptType = personInfo.workoutExercise.interruptType;
                int personId = personInfo.id;
                gui.hud.skipPanel.Display(TimeSpan.FromSeconds(personInfo.exerciseTotalTime), 
                            personInfo.exerciseEndTime, 
                            (totalSeconds)=>
                            {
                                switch (interruptType)
                                {
                                case Data.Exercise.InterruptType.Uninterruptable: return -1; //Дефолтная цена
                                case Data.Exercise.InterruptType.ForBucks: return questsInteractionProvider.isTutorialRunning ? 0 : Core.DynamicPrice.GetSkipCost(totalSeconds);
                                case Data.Exercise.InterruptType.ForBucksNoFree: return questsInteractionProvider.isTutorialRunning ? 0 : Core.DynamicPrice.GetSkipCostNoFree(totalSeconds);
                                case Data.Exercise.InterruptType.ForFree: return 0;
                                default: return 0;
                                }
                            },
                            ()=>{ OnOverheadUIClickSkipExercise(personId); },
                            ()=>{ return this.logic.selectedCharacterId != personId; }, null, 
                                personInfo is IPersonJuicerInfo ? Loc.Get("idEating") : Loc.Get("idDoingExercise"));
			}
		}

		#region 'On Character Selection' handler

		/// <summary>
		/// Deferred, then re-reads the actor's current personInfo. Idle visitors, trainer clients
		/// and trainers get the exercise selector, active only if they are player-controllable and
		/// trainable by the player; in other states the selector is hidden. Any person in Workout
		/// also gets the skip panel.
		/// </summary>
		private void OnCharacterSelected_HUDUpdate(IPersonInfo personInfo, bool focus)
		{
			int id = personInfo.id;

            DelayedInvoke(()=>
            {
                ICharacterActor charActor;
                if(actors.TryGetValue(id, out charActor))
                {
                    personInfo = charActor.personInfo;
                    if(personInfo is IPersonVisitorInfo || personInfo is IPersonTrainerClientInfo || personInfo is IPersonTrainerInfo)
                    {
                        if(personInfo.state == PersonState.Idle)
                        {
                            gui.hud.exerciseSelectorPanel.SetActiveMode(personInfo.isPlayerControllable && personInfo.canBeTrainedByPlayer);
                        }
                        else 
                        {
                            gui.hud.exerciseSelectorPanel.Hide();
                        }
                    }
                    if(personInfo.state == PersonState.Workout)
                    {
                        ShowSkipPanel(personInfo);
                    }
                }
            });
		}

		#endregion

		#region 'On Character Deselection' handler

		/// <summary>
		/// The person panel is cleared at once, while the selector is switched off in the deferred
		/// step, and only for visitors and trainer clients.
		/// </summary>
		private void OnCharacterDeselected_HUDUpdate(IPersonInfo personInfo)
		{
			int id = personInfo.id;
			gui.hud.personPanel.OnCharacterDeselected();

            DelayedInvoke(()=>
            {
                ICharacterActor charActor;
                if(actors.TryGetValue(id, out charActor))
                {
                    personInfo = charActor.personInfo;
                    if(personInfo is IPersonVisitorInfo || personInfo is IPersonTrainerClientInfo)
                    {
                        gui.hud.exerciseSelectorPanel.SetActiveMode(false);
                    }
                }
            });
        }
		#endregion

		#region 'On Start Exercise' handler

		/// <summary>
		/// The selector is hidden only for the selected character, and only when the exercise
		/// carries neither offline flag. Example: flags containing StartsInOffline give a non-zero
		/// mask, so nothing is hidden.
		/// </summary>
		private void OnStartExercise_HUDUpdate(IPersonInfo personInfo, int equipmentId, int exerciseAnimation, ExerciseInitiator initiator, TimeSpan duration, ExerciseFlags flags, float speed)
		{
			int id = personInfo.id;

            DelayedInvoke(()=>
            {
                ICharacterActor charActor;
                if(actors.TryGetValue(id, out charActor))
                {
                    personInfo = charActor.personInfo;
                    if(personInfo.id == logic.selectedCharacterId && (flags & (ExerciseFlags.StartsInOffline | ExerciseFlags.EndsInOffline)) == 0)
                    {
                        if(personInfo is IPersonVisitorInfo || personInfo is IPersonTrainerClientInfo)
                        {
                            gui.hud.exerciseSelectorPanel.Hide();
                        }
                    }
                }
            });
		}

		#endregion

		#region 'On Change Exercise' handler

		/// <summary>
		/// For the selected character, the selector is hidden for visitors and trainer clients, and
		/// the skip panel is refreshed while in Workout.
		/// </summary>
		private void OnSwitchExercise_HUDUpdate(IPersonInfo personInfo, int exerciseAnimation, float speed)
		{
			int id = personInfo.id;

            DelayedInvoke(()=>
            {
                ICharacterActor charActor;
                if(actors.TryGetValue(id, out charActor))
                {
                    personInfo = charActor.personInfo;
                    if(personInfo.id == logic.selectedCharacterId)
                    {
                        if(personInfo is IPersonVisitorInfo || personInfo is IPersonTrainerClientInfo)
                        {
                            gui.hud.exerciseSelectorPanel.Hide();
                        }

                        if(personInfo.state == PersonState.Workout)
                        {
                            ShowSkipPanel(personInfo);
                        }
                    }
                }
            });
		}

		#endregion

		#region 'On End Exercise' handler

		/// <summary>
		/// The skip panel is hidden only when the character whose exercise ended is still the
		/// selected one.
		/// </summary>
		private void OnEndExercise_HUDUpdate(IPersonInfo personInfo, int equipmentId, Data.Exercise exercise, ExerciseInitiator initiator, ExerciseFlags flags)
		{
			int id = personInfo.id;

            DelayedInvoke(()=>
            {
                ICharacterActor charActor;
                if(actors.TryGetValue(id, out charActor))
                {
                    personInfo = charActor.personInfo;
                    if(personInfo.id == logic.selectedCharacterId)
                    {
                        gui.hud.skipPanel.Hide();
                    }
                }
            });
		}
        #endregion
	}
}

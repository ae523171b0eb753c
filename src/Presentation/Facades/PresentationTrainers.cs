/*
 * Connects the trainers logic to the trainers list window, the trainer info window and the HUD
 * trainer panel, and places overhead icons above trainer actors. Awake wires the GUI callbacks and
 * subscribes to character level-up and window open/close events. Start then builds one hidden
 * portrait per trainer slot and subscribes to selection events, so UpdateTrainersView relies on
 * Start having filled the portraits array. Selection, level-up, info-window hide and info-window
 * close all funnel into UpdateTrainerPanelInfo. That method records the last trainer shown in a
 * static field so that a later call without a trainer can restore that trainer's portrait.
 */
using System.Linq;

using UnityEngine;

using Core.EventSystem;
using Core.Plugins.Globalization;
using Core.Plugins.Tutorial;

using Data;
using Data.Utils;
using Data.Person;
using Data.Person.Info;

using View.UI;
using View.UI.Base;
using View.UI.OverheadUI;
using View.UI.OverheadUI.Components;
using View.Actors;
using View.CameraHelpers;

using Logic.Trainers;
using Logic.Trainers.Events;
using Logic.Trainers.Facade;
using Logic.Persons;
using Logic.Persons.Events;

using Presentation.Base;


namespace Presentation.Facades
{
    [BridgeBinder.BindBridgeInterface(typeof(LogicTrainers))]
    public class PresentationTrainers : BasePresentationFacade<LogicTrainers>
    {
        private TrainersView view;
        private TrainerInfoView viewTrainerInfo;
        /// <summary>
        /// Indexed by trainer slot; created in Start and hidden again whenever the trainer info
        /// window closes.
        /// </summary>
        private CharacterPortrait[] portraits;

        [SerializeField]
        protected SingleActionIcon characterOverheadTrainerLevelUpPrefab;

        [SerializeField]
        protected SingleActionIcon characterOverheadTrainerXPPrefab;

        /// <summary>
        /// Static, so it is shared by every instance; it is read only when UpdateTrainerPanelInfo
        /// receives something that is not a trainer.
        /// </summary>
        private static PersonTrainer _lastTrainer;

        [BridgeBinder.BindBridgeSubscribe]
        private void Subscribe(LogicTrainers logic)
        {
            this.logic = logic;
        }

        void Awake()
        {
            gui.hud.OnShowTrainers = gui.trainers.Show;
            // Evaluated on each query, so the HUD button follows the logic's current permission.
            gui.hud.enablerTrainers.CanEnabled_Callback = () => {
                return logic.canUseMyFeature.canUse;
            };
            viewTrainerInfo = gui.trainerInfo;
            view = gui.trainers;
            // The whole list is rebuilt every time the window is shown.
            view.OnUpdateContentOnShow_Callback = UpdateTrainersView;

            viewTrainerInfo.ShowTrainer = UpdateTrainerInfoView;

            // A null person makes UpdateTrainerPanelInfo only restore the last trainer's portrait
            // on the HUD panel.
            viewTrainerInfo.OnHide_Callback = () => {
                UpdateTrainerPanelInfo(null);
            };

            gui.windows.OnWindowOpenedEvent += OnWindowsOpening;
            gui.windows.OnWindowCloseEvent += OnWindowClose;

            Logic.Persons.Events.CharacterLevelUpEvent.Event += OnCharacterLevelUpEvent;
        }

        void OnDestroy()
        {
            // SetSelectionEvent is subscribed in Start rather than Awake, but it is removed here
            // together with the others.
            SetSelectionEvent.Event -= OnSetSelectionEvent;
            Logic.Persons.Events.CharacterLevelUpEvent.Event -= OnCharacterLevelUpEvent;

            gui.windows.OnWindowOpenedEvent -= OnWindowsOpening;
            gui.windows.OnWindowCloseEvent -= OnWindowClose;
        }

        void Start()
        {
            gui.hq.onStaffClick = view.Show;
            gui.hud.personPanel.visitor.OnAssignTrainer = delegate {
                logic.RememberSelectedVisitor();
                view.Show();
            };
            gui.hud.personPanel.trainer.OnOpenTrainersView = view.Show;

            // Portraits are made once, one per slot index, from the appearance the logic reports
            // for that index.
            int maxCount = logic.maxTrainersCount;
            portraits = new CharacterPortrait[maxCount];
            for(int i = 0; i < maxCount; i++)
            {
                PersonAppearance appearance = logic.GetTrainerAppearance(i);
                portraits[i] = characterInteractionProvider.GetPortrait(appearance, typeof(IPersonTrainerInfo).Name);
                portraits[i].Hide();
            }

            SetSelectionEvent.Event += OnSetSelectionEvent;
        }

        public void UpdateTrainersView()
        {
            int trainersMaxCount = logic.maxTrainersCount;
            var trainers = logic.trainers.ToArray();

            // Every slot up to the maximum gets a list item, whether it holds a trainer or not.
            view.list.UpdateItemsCount(trainersMaxCount);
            var items = view.list.items;
            for (int i=0; i<trainersMaxCount; ++i)
            {
                var trainerViewItem = items[i];
                trainerViewItem.portrait = portraits[i];

                // Trainers fill slots in order. With a maximum of 4 and 2 trainers, slots 0 and 1
                // show info, slot 2 shows the hire button and slot 3 is in hire mode with the
                // button off.
                if (i < trainers.Length )	//existing trainer
                {
                    var trainer = trainers[i];
                    trainerViewItem.idx = i;
                    trainerViewItem.mode = TrainersViewItem.ViewMode.Info;
                    trainerViewItem.level = Loc.Get("idLevel") + " " + trainer.level;
                    trainerViewItem.nameOfPerson = trainer.name;
                    trainerViewItem.expProgress = trainer.expProgress;
                    trainerViewItem.expTxt = trainer.expTxt;
                    trainerViewItem.levelUpOn = trainer.canLevelUp;
                    trainerViewItem.actionLevelUp = trainer.LevelUp;
                    // A slot counts as full when it can neither take a client nor level up.
                    trainerViewItem.isFull = !trainer.canAssign && !trainer.canLevelUp;
                    trainerViewItem.actionShowInfo = UpdateTrainerInfoView;

                    // Assignment is offered only while logic.goingToAssign is true, and never on a
                    // trainer with a pending level-up.
                    if (logic.goingToAssign && !trainer.canLevelUp )
                    {
                        trainerViewItem.canAssign = trainer.canAssign;
                        trainerViewItem.actionAssign = delegate()
                        {
                            // The index is read from the item when the button is clicked; it
                            // equals the i set above.
                            var personTrainerClient = logic.AssignVisitorToTrainer(trainerViewItem.idx);
                            // Selects the new client without focusing it, which also reaches
                            // OnSetSelectionEvent in this class.
                            SetSelectionEvent.Send(personTrainerClient, true, false);

                            // The list refresh is deferred through the logic's DelayedInvoke; the
                            // window is then hidden immediately.
                            logic.DelayedInvoke( UpdateTrainersView );

                            view.Show(false);
                        };
                    }
                    else
                    {
                        trainerViewItem.canAssign = false;
                    }


                    // Iteration counts are copied only for in-progress slots; slots in other
                    // states keep whatever counts the view item already had.
                    for (int j = 0; j < trainer.clients.Length; ++j)
                    {
                        var slotView = trainerViewItem.clients[j];
                        var slot = trainer.clients[j];
                        slotView.state = slot.state;
                        slotView.lvlUnlock = slot.lvlUnlock;
                        if(slot.state == TrainerClientType.InProgress)
                        {
                            slotView.iterationsDone = slot.iterationsDone;
                            slotView.iterationsGoal = slot.iterationsGoal;
                        }
                    }
                }
                else
                {
                    // Only the first empty slot gets a hire button and price.
                    bool isHireButton = (i == trainers.Length);
                    trainerViewItem.hireBtnOn = isHireButton;
                    trainerViewItem.mode = TrainersViewItem.ViewMode.Hire;
                    if(isHireButton)
                    {
                        trainerViewItem.hirePrice = logic.hireCost;
                        trainerViewItem.actionHire = delegate ()
                        {
                            // The window closes only when the logic reports that the hire
                            // succeeded.
                            if (logic.HireTrainer())
                            {
                                view.Hide();
                            }
                        };
                    }
                }
            }
        }

        /// <summary>
        /// A null trainer is logged as an error and the info window is not shown.
        /// </summary>
        private void UpdateTrainerInfoView(IPersonTrainerInfo trainer)
        {
            if (trainer == null)
            {
                UnityEngine.Debug.LogError("UpdateTrainerInfoView trainer is NULL");
                return;
            }
            bool wasShown = viewTrainerInfo.isShown;
            var nextUnlockInfo = trainer.nextUnlock;

            // The rename callback is rebound on each show so that it targets the trainer currently
            // displayed.
            viewTrainerInfo.OnNameEditFinishCallback = delegate ()
            {
                OnNameChanged(trainer as Person);
            };
            // The window is shown first and then filled.
            viewTrainerInfo.Show();

            viewTrainerInfo.nameOfPerson = trainer.name;
            viewTrainerInfo.level = trainer.level;
            viewTrainerInfo.expProgress = trainer.expProgress;
            viewTrainerInfo.expTxt = trainer.expTxt;
            viewTrainerInfo.maxClients = trainer.clientsMax;
            viewTrainerInfo.portrait = characterInteractionProvider.GetPortrait(trainer.id);
            viewTrainerInfo.bestWorkstation = logic.BestWorkstationForTrainer(trainer);
            viewTrainerInfo.coinsBonus = trainer.coinsBonus;
            viewTrainerInfo.nextUnlockSprite = nextUnlockInfo.sprite;
            viewTrainerInfo.nextUnlockText = nextUnlockInfo.text;		
        }

        /// <summary>
        /// Re-reads the trainer list each time; an index outside it does nothing.
        /// </summary>
        private void UpdateTrainerInfoView(int idx)
        {
            var trainers = logic.trainers.ToArray();
            if (idx >= 0 && idx < trainers.Length)
            {
                UpdateTrainerInfoView(trainers[idx]);
            }
        }
        #region Trainer Panel Info

        /// <summary>
        /// Deselection is ignored, so the panel keeps its last content.
        /// </summary>
        private void OnSetSelectionEvent(Person person, bool selected, bool focus)
        {
            if (selected)
                UpdateTrainerPanelInfo(person);
        }

        void UpdateTrainerPanelInfo(Person person)
        {
            // Anything other than a PersonTrainer, including null, takes the early-return branch.
            var trainer = person as PersonTrainer;

            var panel = gui.hud.personPanel.trainer;
            if (trainer == null)
            {
                // Only the portrait is restored, and only when a trainer was shown before and the
                // panel is currently active.
                if (_lastTrainer != null && panel.isActiveAndEnabled)
                    panel.portrait = characterInteractionProvider.GetPortrait(_lastTrainer.id);
                
                return;
            }
            // Recorded before the panel is filled, for later calls that carry no trainer.
            _lastTrainer = trainer;
            
            gui.hud.personPanel.ShowTrainer();

            panel.personName = person.name;
            panel.portrait = characterInteractionProvider.GetPortrait(person.id);

            panel.level = Loc.Get("idLevel") + " " + trainer.level;
            panel.expProgress = trainer.expProgress;
            panel.expTxt = trainer.expTxt;

            panel.levelUpOn = trainer.canLevelUp;
            panel.OnLevelUpClick = trainer.LevelUp;

            panel.OnInfoClick = delegate() 
            {
                UpdateTrainerInfoView(trainer);
            };

            // Fills the HUD panel's client slots the same way UpdateTrainersView fills the list
            // items.
            for(int i=0; i < trainer.clients.Length; ++i)
            {
                var slotView = panel.clients[i];
                var slot = trainer.clients[i];
                slotView.state = slot.state;
                slotView.lvlUnlock = slot.lvlUnlock;
                if(slot.state == TrainerClientType.InProgress)
                {
                    slotView.iterationsDone = slot.iterationsDone;
                    slotView.iterationsGoal = slot.iterationsGoal;
                }
            }
        }
        #endregion

        private void OnNameChanged(Person person)
        {
            var panel = gui.trainerInfo;
            // Takes the new name from the info window's name field, not from the argument.
            person.name = panel.trainerName.text;
        }

        private void OnCharacterLevelUpEvent(Person person, int newLevel)
        {
            var trainer = person as PersonTrainer;
            if (trainer != null)
            {
                // On a trainer's level-up, returns to the default windows, selects the trainer,
                // moves the camera to its actor when one exists, and refreshes the panel.
                // Level-ups of non-trainers are ignored.
                gui.windows.ShowDefault();
                characterInteractionProvider.SelectCharacter(person.id);
                var characterActor = characterInteractionProvider.GetCharacterActor(person.id);
                if (characterActor != null)
                {
                    CameraController.instance.AutoMoveTo(characterActor.gameObject, null);
                }

                UpdateTrainerPanelInfo(trainer);
            }
        }

        private void OnWindowsOpening(WindowTypes type, UIBaseView wnd)
		{
			if (type == WindowTypes.HQ)
			{
                var unlocks = DataTables.instance.trainerUnlocks;
                // Trainers stay locked while the player level is below the first unlock entry.
                // With that entry at level 5 and the player at level 3, the lock is on and the
                // caption ends in " 5".
                bool isClosed = logic.playerProfile.level < unlocks[0].level;
                gui.hq.trainersLock = isClosed;
                if (isClosed)
                    gui.hq.trainersLockCaption = Loc.Get("shopUnlockAt") + " " + unlocks[0].level;
			}
		}

        private void OnWindowClose(WindowTypes type)
        {
            // Closing the trainer info window refreshes the HUD panel for the selected trainer, if
            // there is one, and hides every slot portrait.
            if (type == WindowTypes.TrainersInfoView)
            { 
                var trainer = logic.SelectedTrainer();
                if( trainer != null )
                    UpdateTrainerPanelInfo(trainer);
                foreach (var p in portraits)
                {
                    p.Hide();
                }
            }
        }

        /// <summary>
        /// Replaces any overhead icon on the trainer's actor with a level-up icon whose click
        /// levels the trainer up. A trainer with no actor gets no icon.
        /// </summary>
        public void SetOverheadUILevelUp(PersonTrainer trainer)
        {
            var actor = characterInteractionProvider.GetCharacterActor(trainer.id);
            if (actor != null)
            {
                var holder = new OverheadIconInstanceHolder<SingleActionIcon>(characterOverheadTrainerLevelUpPrefab);
                holder.instance.onClick.AddListener(trainer.LevelUp);

                actor.RemoveOverheadUIIcon();
                actor.SetOverheadUIIcon(holder, forceAppear: true);
            }

            // Set even when no actor was found.
            trainer.needToUpdateOverheadUI = true;
        }

        /// <summary>
        /// Replaces the actor's overhead icon with the XP icon, if the trainer has an actor. The
        /// particle burst is deferred through DelayedInvoke.
        /// </summary>
        public void SetOverheadUIXP(PersonTrainer trainer, int xp)
        {
            var actor = characterInteractionProvider.GetCharacterActor(trainer.id);
            if (actor != null)
            {
                var holder = new OverheadIconInstanceHolder<SingleActionIcon>(characterOverheadTrainerXPPrefab);

                actor.RemoveOverheadUIIcon();
                actor.SetOverheadUIIcon(holder, forceAppear: true);
            }

            // Scheduled whether or not an actor was found.
            logic.DelayedInvoke(()=> 
                TrainerParticlesXP.instance.Play(xp));
        }
    }
}

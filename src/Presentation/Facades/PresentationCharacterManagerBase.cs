/*
 * Presents characters in the club room and forwards player input to LogicCharacterManager.
 * Requests from logic create, update, move and destroy actors kept by person id, queue exercise
 * steps on them and raise the matching events; unknown ids are ignored. Move targets are kept in a
 * separate cell map, and this object is handed to each actor as its shared data provider.
 * Subscribe must bind logic before Start, and subclasses fill in overhead UI, trainer entry and
 * cursor objects through the virtual hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Data;
using Data.Person;
using Data.Person.Info;
using Data.Room;
using Logic.Persons;
using Logic.Persons.Facade;
using BridgeBinder;
using Presentation.Base;
using Presentation.Providers;
using View.Actors;
using View.Actors.Settings;
using View.Actors.Setup;
using View.Rooms;
using View.CameraHelpers;
using View.UI;
using View.UI.OverheadUI;
using View.UI.OverheadUI.Components;

namespace Presentation.Facades
{
	[BindBridgeInterface(typeof(LogicCharacterManager))]
	public class PresentationCharacterManagerBase : MonoBehaviour, ICharacterInteractionProvider, ICharacterActorSharedDataProvider
	{
		/// <summary>
		/// Every move uses the same settings: walking, no priority change, blended animations.
		/// </summary>
		private class MovementSettings : IMovementSettingsInfo
		{
			public MovementMode mode { get { return MovementMode.Walking; } }
			public int priorityDelta { get { return 0; } }
			public bool blendAnimations { get { return true; } }
		}

		[SerializeField]
		protected SingleActionIcon characterOverheadIconPrefab;
		[SerializeField]
		protected SingleActionIcon charTrainClientOverheadIconPrefab;
		[SerializeField]
		protected AnimatedActionIcon characterOverheadFadingIconPrefab;
		[SerializeField]
		protected SingleActionAnimatedIcon characterOverheadAnimatedIconPrefab;
		[SerializeField]
		protected GameObject characterActorPrefab;
		[SerializeField]
		protected RuntimeCharacterSetupData runtimeCharacterSetupData;
		[SerializeField]
		protected CharacterActorSettings characterActorSettings;

		public event Action<IPersonInfo, bool> onCharacterSelected;
		public event Action<IPersonInfo> onCharacterDeselected;
		public event Action<IPersonInfo, int, int, ExerciseInitiator, TimeSpan, ExerciseFlags, float> onStartExercise;
		public event Action<IPersonInfo, int, float> onSwitchExercise;
		public event Action<IPersonInfo, int, Exercise, ExerciseInitiator, ExerciseFlags> onEndExercise;

		/// <summary>
		/// Filled by CreateCharacterRequest and emptied by DestroyCharacterRequest. Every request
		/// looks the id up here first.
		/// </summary>
		protected Dictionary<int, ICharacterActor> actors { get; } = new Dictionary<int, ICharacterActor>();

		// The room cell each actor was last sent to: CharacterDestination carries no position.
		private readonly Dictionary<int, RoomCoordinates> destinations = new Dictionary<int, RoomCoordinates>();
		private readonly MovementSettings movementSettings = new MovementSettings();
		private BasePresentationCommon common;

		protected LogicCharacterManager logic { get; private set; }
		protected GUIRoot gui { get { return common.gui; } }
		protected CameraController cameraController { get { return CameraController.instance; } }
		protected ICharacterInteractionProvider characterInteractionProvider { get { return this; } }
		/// <summary>
		/// Fetched with GetComponent on each read, so these providers must sit on this same object.
		/// </summary>
		protected IClubInteractionProvider clubInteractionProvider { get { return GetComponent<IClubInteractionProvider>(); } }
		protected IQuestsInteractionProvider questsInteractionProvider { get { return GetComponent<IQuestsInteractionProvider>(); } }
		protected IPlayerProfileInteractionProvider playerProfileInteractionProvider { get { return GetComponent<IPlayerProfileInteractionProvider>(); } }
		private IEquipmentInteractionProvider equipmentInteractionProvider { get { return GetComponent<IEquipmentInteractionProvider>(); } }

		/// <summary>
		/// InvalidId until Subscribe binds logic.
		/// </summary>
		public int selectedCharacterId { get { return logic != null ? logic.selectedCharacterId : PersonData.InvalidId; } }

		[BindBridgeSubscribe]
		private void Subscribe(LogicCharacterManager logic)
		{
			this.logic = logic;
		}

		protected void Awake()
		{
		}

		protected void Start()
		{
			// The HUD exercise selector sends the selected character to the exercise picked (initiator Player).
			gui.hud.exerciseSelectorPanel.SetExercises(logic.GetClubExercises());
			// The handler reads selectedCharacterId when an exercise is picked, not when the
			// handler is set.
			gui.hud.exerciseSelectorPanel.onExerciseSelected = exerciseId => logic.ExerciseRequest(logic.selectedCharacterId, exerciseId);
		}

		protected void OnDestroy()
		{
			// Only the lookup is cleared here; no actor objects are destroyed.
			actors.Clear();
		}

		public virtual GameObject GetCursorObject(CharacterCursorType type)
		{
			return null;
		}

		/// <summary>
		/// The destination argument is not read. The cell saved by MoveCharacterRequest maps to
		/// room-local x and z and then to world space through the room's transform, so cell (3, 2)
		/// becomes local (3, 0, 2). With no conductor or no saved cell, it returns the actor's own
		/// position and false.
		/// </summary>
		public bool GetWorldPositionForDestination(ICharacterActor actor, CharacterDestination destination, out Vector3 worldPosition)
		{
			RoomCoordinates cell;
			if (actor.roomConductor == null || !destinations.TryGetValue(actor.id, out cell))
			{
				worldPosition = actor.position;
				return false;
			}
			worldPosition = actor.roomConductor.roomObject.transform.TransformPoint(new Vector3(cell.x, 0.0f, cell.y));
			return true;
		}

		public CharacterPortrait GetPortrait(int id)
		{
			// Null when the id is unknown or the actor is not a CharacterActor.
			var actor = GetCharacterActor(id) as CharacterActor;
			return actor != null ? actor.GetPortrait() : null;
		}

		public CharacterPortrait GetPortrait(PersonAppearance appearance, string portraitPolicyName)
		{
			return runtimeCharacterSetupData.CreatePortrait(transform, appearance, portraitPolicyName);
		}

		public ICharacterActor GetCharacterActor(int id)
		{
			ICharacterActor actor;
			return actors.TryGetValue(id, out actor) ? actor : null;
		}

		public virtual void KickVisitor(int id)
		{
			logic.KickRequest(id);
		}

		public virtual void ClaimQuest(int id)
		{
			logic.ClaimQuestRequest(id);
		}

		public virtual bool SelectCharacter(int id)
		{
			return logic.SelectCharacterRequest(id);
		}

		public virtual void DeselectCharacter(int id)
		{
			logic.DeselectCharacterIfSelectedRequest(id);
		}

		public virtual void DestroyCharacterRequest(int id)
		{
			ICharacterActor actor;
			if (actors.TryGetValue(id, out actor))
			{
				// Both maps drop the id, so a later actor with the same id starts without a stale
				// destination.
				actors.Remove(id);
				destinations.Remove(id);
				Destroy(actor.gameObject);
			}
		}

		/// <summary>
		/// The actor appears at the club room's origin, its entrance.
		/// </summary>
		public virtual void CreateCharacterRequest(IPersonInfo personInfo)
		{
			// The actor is parented under the club room and given this object as its shared data
			// provider. An existing map entry with the same id is overwritten.
			int id = personInfo.id;
			IRoomView room = clubInteractionProvider.GetRoomOfType(RoomType.Club);
			GameObject actorObject = Instantiate(characterActorPrefab, room.roomObject.transform);
			actorObject.name = personInfo.name;
			actorObject.SetActive(true);
			ICharacterActor actor = actorObject.GetComponent<ICharacterActor>();
			actor.Init(this, id, personInfo, room.roomConductor, DisplayMode.Normal, runtimeCharacterSetupData, characterActorSettings,
				room.roomObject.transform.position, Quaternion.identity);
			// The prefab must carry an Actor<int>; clicks on it go to OnCharacterClick and so to
			// selection.
			actorObject.GetComponent<Actor<int>>().onPointerClick.AddListener(OnCharacterClick);
			actors[id] = actor;

			// The trainer hook and the overhead refresh run after the map entry exists, so they
			// can look the actor up by id.
			if (personInfo is IPersonTrainerInfo)
				OnTrainerEnter(id);
			UpdateOverheadUI(actor);
		}

		public virtual void UpdateCharacterRequest(int id)
		{
			ICharacterActor actor;
			if (actors.TryGetValue(id, out actor))
			{
				// Keeps the actor's current info when logic returns null for this id.
				actor.UpdateCharacterType(logic.GetPersonInfo(id) ?? actor.personInfo);
				UpdateOverheadUI(actor);
			}
		}

		public void ShowStyleWindowRequest()
		{
			gui.styleWindow.Show();
		}

		public virtual void MoveCharacterRequest(int id, RoomCoordinates position)
		{
			ICharacterActor actor;
			if (actors.TryGetValue(id, out actor))
			{
				// Saved before Move because the empty destination gives
				// GetWorldPositionForDestination nothing else to use. The move's completion result
				// is discarded.
				destinations[id] = position;
				actor.Move(new CharacterDestination(), movementSettings, (actorId, result) => { });
			}
		}

		public virtual void StartExerciseRequest(int id, int equipmentId, Exercise exercise, ExerciseInitiator initiator, TimeSpan duration, ExerciseFlags flags)
		{
			ICharacterActor actor;
			if (actors.TryGetValue(id, out actor))
			{
				// The last argument is always 1.0, both here and in the event. The event fires
				// only for known ids, after the step is queued.
				actor.QueueEquipmentExercise(equipmentId, equipmentInteractionProvider, exercise.tier, exercise.id, initiator, duration, flags, 1.0f);
				if (onStartExercise != null)
					onStartExercise(actor.personInfo, equipmentId, exercise.id, initiator, duration, flags, 1.0f);
			}
		}

		public virtual void SwitchExerciseRequest(int id, Exercise exercise, TimeSpan duration)
		{
			ICharacterActor actor;
			if (actors.TryGetValue(id, out actor))
			{
				actor.QueueSwitchEquipmentExercise(equipmentInteractionProvider, exercise.tier, exercise.id, 1.0f);
				if (onSwitchExercise != null)
					onSwitchExercise(actor.personInfo, exercise.id, 1.0f);
			}
		}

		public virtual void EndExerciseRequest(int id, int equipmentId, Exercise exercise, ExerciseInitiator initiator, ExerciseFlags flags)
		{
			ICharacterActor actor;
			if (actors.TryGetValue(id, out actor))
			{
				// Unlike start and switch, this event carries the whole exercise rather than only
				// its id.
				actor.QueueEquipmentExerciseEnd(equipmentId, equipmentInteractionProvider, flags);
				if (onEndExercise != null)
					onEndExercise(actor.personInfo, equipmentId, exercise, initiator, flags);
			}
		}

		protected virtual void OnCharacterClick(int actorId, PointerEventData eventData)
		{
			SelectCharacter(actorId);
		}

		protected virtual void OnTrainerEnter(int id)
		{
		}

		protected virtual void UpdateOverheadUI(ICharacterActor actor)
		{
		}

		protected void UpdateOverheadUI(int id)
		{
			ICharacterActor actor;
			if (actors.TryGetValue(id, out actor))
				UpdateOverheadUI(actor);
		}

		/// <summary>
		/// Meant for StartCoroutine. If the actor is destroyed during the wait, the refresh does
		/// nothing.
		/// </summary>
		protected IEnumerator UpdateOverheadUIAfterDelayJob(int id, float delay)
		{
			yield return new WaitForSeconds(delay);
			UpdateOverheadUI(id);
		}

		/// <summary>
		/// Shows the hint text over the actor for time seconds, then calls onHintHidden.
		/// </summary>
		protected void ShowHintOverheadUIIcon(ICharacterActor actor, string hint, float time, Action onHintHidden)
		{
			// A Text child is added when the fading prefab has none. The icon hides itself after
			// time seconds, the same delay after which onHintHidden runs.
			var holder = new OverheadIconInstanceHolder<AnimatedActionIcon>(characterOverheadFadingIconPrefab);
			Text text = holder.instance.GetComponentInChildren<Text>();
			if (text == null)
			{
				var hintObject = new GameObject("hint");
				hintObject.transform.SetParent(holder.instance.transform, false);
				text = hintObject.AddComponent<Text>();
			}
			text.text = hint;
			holder.icon.autoHideDelay = time;
			holder.icon.frontIcon = true;
			actor.SetOverheadUIIcon(holder, true);
			StartCoroutine(InvokeAfterDelayJob(time, onHintHidden));
		}

		protected void SendCharacterSelectedEvent(IPersonInfo personInfo, bool focus)
		{
			if (onCharacterSelected != null)
				onCharacterSelected(personInfo, focus);
		}

		protected void SendCharacterDeselectedEvent(IPersonInfo personInfo)
		{
			if (onCharacterDeselected != null)
				onCharacterDeselected(personInfo);
		}

		/// <summary>
		/// Runs the action on the next frame.
		/// </summary>
		protected void DelayedInvoke(Action action)
		{
			// A zero delay makes the job yield null, which resumes it on the next frame.
			StartCoroutine(InvokeAfterDelayJob(0.0f, action));
		}

		private IEnumerator InvokeAfterDelayJob(float delay, Action action)
		{
			// Positive delays wait in seconds, and zero or negative ones wait one frame. A null
			// action is skipped.
			if (delay > 0.0f)
				yield return new WaitForSeconds(delay);
			else
				yield return null;
			if (action != null)
				action();
		}
	}
}

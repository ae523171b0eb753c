using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Data;
using Data.Person;
using Data.Person.Info;
using Data.Room;
using Logic.Persons;
using Logic.Persons.Facade;
using Presentation.Providers;
using View.Actors;
using View.CameraHelpers;
using View.UI;
using View.UI.OverheadUI.Components;

namespace Presentation.Facades
{
	public class PresentationCharacterManagerBase : MonoBehaviour, ICharacterInteractionProvider, ICharacterActorSharedDataProvider
	{
		[SerializeField]
		protected SingleActionIcon characterOverheadIconPrefab;
		[SerializeField]
		protected SingleActionIcon charTrainClientOverheadIconPrefab;
		[SerializeField]
		protected AnimatedActionIcon characterOverheadFadingIconPrefab;
		[SerializeField]
		protected SingleActionAnimatedIcon characterOverheadAnimatedIconPrefab;

		public event Action<IPersonInfo, bool> onCharacterSelected;
		public event Action<IPersonInfo> onCharacterDeselected;
		public event Action<IPersonInfo, int, int, ExerciseInitiator, TimeSpan, ExerciseFlags, float> onStartExercise;
		public event Action<IPersonInfo, int, float> onSwitchExercise;
		public event Action<IPersonInfo, int, Exercise, ExerciseInitiator, ExerciseFlags> onEndExercise;

		protected Dictionary<int, ICharacterActor> actors { get; } = new Dictionary<int, ICharacterActor>();

		protected LogicCharacterManager logic { get { throw new System.NotImplementedException(); } }
		protected GUIRoot gui { get { throw new System.NotImplementedException(); } }
		protected CameraController cameraController { get { throw new System.NotImplementedException(); } }
		protected ICharacterInteractionProvider characterInteractionProvider { get { throw new System.NotImplementedException(); } }
		protected IClubInteractionProvider clubInteractionProvider { get { throw new System.NotImplementedException(); } }
		protected IQuestsInteractionProvider questsInteractionProvider { get { throw new System.NotImplementedException(); } }
		protected IPlayerProfileInteractionProvider playerProfileInteractionProvider { get { throw new System.NotImplementedException(); } }

		public int selectedCharacterId { get { throw new System.NotImplementedException(); } }

		protected void Awake()
		{
			throw new System.NotImplementedException();
		}

		protected void Start()
		{
			throw new System.NotImplementedException();
		}

		protected void OnDestroy()
		{
			throw new System.NotImplementedException();
		}

		public virtual GameObject GetCursorObject(CharacterCursorType type)
		{
			throw new System.NotImplementedException();
		}

		public bool GetWorldPositionForDestination(ICharacterActor actor, CharacterDestination destination, out Vector3 worldPosition)
		{
			throw new System.NotImplementedException();
		}

		public CharacterPortrait GetPortrait(int id)
		{
			throw new System.NotImplementedException();
		}

		public CharacterPortrait GetPortrait(PersonAppearance appearance, string portraitPolicyName)
		{
			throw new System.NotImplementedException();
		}

		public ICharacterActor GetCharacterActor(int id)
		{
			throw new System.NotImplementedException();
		}

		public virtual void KickVisitor(int id)
		{
			throw new System.NotImplementedException();
		}

		public virtual void ClaimQuest(int id)
		{
			throw new System.NotImplementedException();
		}

		public virtual bool SelectCharacter(int id)
		{
			throw new System.NotImplementedException();
		}

		public virtual void DeselectCharacter(int id)
		{
			throw new System.NotImplementedException();
		}

		public virtual void DestroyCharacterRequest(int id)
		{
			throw new System.NotImplementedException();
		}

		public virtual void CreateCharacterRequest(IPersonInfo personInfo)
		{
			throw new System.NotImplementedException();
		}

		public virtual void UpdateCharacterRequest(int id)
		{
			throw new System.NotImplementedException();
		}

		public virtual void MoveCharacterRequest(int id, RoomCoordinates position)
		{
			throw new System.NotImplementedException();
		}

		public virtual void StartExerciseRequest(int id, int equipmentId, Exercise exercise, ExerciseInitiator initiator, TimeSpan duration, ExerciseFlags flags)
		{
			throw new System.NotImplementedException();
		}

		public virtual void SwitchExerciseRequest(int id, Exercise exercise, TimeSpan duration)
		{
			throw new System.NotImplementedException();
		}

		public virtual void EndExerciseRequest(int id, int equipmentId, Exercise exercise, ExerciseInitiator initiator, ExerciseFlags flags)
		{
			throw new System.NotImplementedException();
		}

		protected virtual void OnCharacterClick(int actorId, PointerEventData eventData)
		{
			throw new System.NotImplementedException();
		}

		protected virtual void OnTrainerEnter(int id)
		{
			throw new System.NotImplementedException();
		}

		protected virtual void UpdateOverheadUI(ICharacterActor actor)
		{
			throw new System.NotImplementedException();
		}

		protected void UpdateOverheadUI(int id)
		{
			throw new System.NotImplementedException();
		}

		protected IEnumerator UpdateOverheadUIAfterDelayJob(int id, float delay)
		{
			throw new System.NotImplementedException();
		}

		protected void ShowHintOverheadUIIcon(ICharacterActor actor, string hint, float time, Action onHintHidden)
		{
			throw new System.NotImplementedException();
		}

		protected void SendCharacterSelectedEvent(IPersonInfo personInfo, bool focus)
		{
			throw new System.NotImplementedException();
		}

		protected void SendCharacterDeselectedEvent(IPersonInfo personInfo)
		{
			throw new System.NotImplementedException();
		}

		protected void DelayedInvoke(Action action)
		{
			throw new System.NotImplementedException();
		}
	}
}

/*
 * Contract for a character in the scene, addressed by person id. Init places the character in a
 * room with its runtime setup data, actor settings, position and rotation. Move walks it to a
 * CharacterDestination and reports a MovementResult through a callback. Work on equipment is
 * queued through the equipment provider to start, switch and end an exercise. The other members
 * change the character's type or look, move it to another room, and manage its selection, overhead
 * icon and emote animations.
 */
using System;
using UnityEngine;
using Data.Person;
using Data.Person.Info;
using Data.Room;
using Logic.Persons;
using Presentation.Providers;
using View.Actors.Settings;
using View.Actors.Setup;
using View.Rooms;
using View.UI.OverheadUI;

namespace View.Actors
{
	public interface ICharacterActor
	{
		int id { get; }
		IPersonInfo personInfo { get; }
		Vector3 position { get; }
		GameObject gameObject { get; }
		RoomConductor roomConductor { get; }
		OverheadUIIcon overheadUIIcon { get; }
		void Init(ICharacterActorSharedDataProvider sharedDataProvider, int id, IPersonInfo personInfo, RoomConductor roomConductor, DisplayMode displayMode, RuntimeCharacterSetupData runtimeCharacterSetupData, CharacterActorSettings actorSettings, Vector3 worldPosition, Quaternion rotation);
		void Move(CharacterDestination destination, IMovementSettingsInfo movementSettingsInfo, Action<int, MovementResult> onMovementComplete);
		void StopMovement();
		void ChangeMovementMode(MovementMode mode);
		void QueueEquipmentExercise(int equipmentId, IEquipmentInteractionProvider equipmentInteractionProvider, int exerciseTier, int exerciseAnimation, ExerciseInitiator initiator, TimeSpan duration, ExerciseFlags flags, float speed);
		void QueueSwitchEquipmentExercise(IEquipmentInteractionProvider equipmentInteractionProvider, int exerciseTier, int exerciseAnimation, float speed);
		void QueueEquipmentExerciseEnd(int equipmentId, IEquipmentInteractionProvider equipmentInteractionProvider, ExerciseFlags flags);
		void UpdateCharacterType(IPersonInfo personInfo);
		void UpdateAppearance();
		void TransferToRoom(RoomConductor roomConductor);
		void SetSelection(bool selected);
		void SetOverheadUIIcon(OverheadIconHolder holder, bool forceAppear);
		void RemoveOverheadUIIcon();
		/// <summary>
		/// onComplete defaults to null, so callers may leave it out.
		/// </summary>
		void QueuePlayEmoteAnimation(AnimationSocial animationId, int loopCount, bool rotateTowardsCamera, Action onComplete = null);
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using Data;
using Data.Person;
using Data.Person.Info;
using Data.Room;
using Logic.Persons;
using Presentation.Facades;
using Presentation.Providers;
using UnityEngine;
using View.Actors;
using View.Actors.Settings;
using View.Actors.Setup;
using View.Rooms;
using View.UI.OverheadUI;
using Xunit;

namespace Kingdom.Tests.Presentation
{
	// The presenter's side of the logic's requests, with a room view and an actor of the test's own.
	public class CharacterManagerTests : IDisposable
	{
		public class TestRoom : MonoBehaviour, IRoomView
		{
			public RoomConductor roomConductor { get; set; }
			public GameObject roomObject { get { return gameObject; } }
			public void StartExpand() { }
		}

		public class TestActor : MonoBehaviour, ICharacterActor
		{
			public ICharacterActorSharedDataProvider provider;
			public DisplayMode mode = DisplayMode.ShowActorAndOverheadUI;
			public List<string> calls = new List<string>();
			public int id { get; private set; }
			public IPersonInfo personInfo { get; private set; }
			public Vector3 position { get { return transform.position; } }
			public RoomConductor roomConductor { get; private set; }
			public OverheadUIIcon overheadUIIcon { get { return null; } }
			public void Init(ICharacterActorSharedDataProvider provider, int id, IPersonInfo personInfo, RoomConductor roomConductor, DisplayMode displayMode, RuntimeCharacterSetupData runtimeCharacterSetupData, CharacterActorSettings actorSettings, Vector3 worldPosition, Quaternion rotation)
			{
				this.provider = provider; this.id = id; this.personInfo = personInfo; this.roomConductor = roomConductor; mode = displayMode;
				transform.position = worldPosition;
			}
			public void Move(CharacterDestination destination, IMovementSettingsInfo settings, Action<int, MovementResult> onMovementComplete)
			{
				Vector3 worldPosition;
				if (provider.GetWorldPositionForDestination(this, destination, out worldPosition)) transform.position = worldPosition;
				onMovementComplete(id, MovementResult.Complete);
			}
			public void StopMovement() { }
			public void ChangeMovementMode(MovementMode mode) { }
			public void QueueEquipmentExercise(int equipmentId, IEquipmentInteractionProvider equipment, int exerciseTier, int exerciseAnimation, ExerciseInitiator initiator, TimeSpan duration, ExerciseFlags flags, float speed) { calls.Add("start " + equipmentId + " tier " + exerciseTier); }
			public void QueueSwitchEquipmentExercise(IEquipmentInteractionProvider equipment, int exerciseTier, int exerciseAnimation, float speed) { calls.Add("switch tier " + exerciseTier); }
			public void QueueEquipmentExerciseEnd(int equipmentId, IEquipmentInteractionProvider equipment, ExerciseFlags flags) { calls.Add("end " + equipmentId); }
			public void UpdateCharacterType(IPersonInfo personInfo) { }
			public void UpdateAppearance() { }
			public void TransferToRoom(RoomConductor roomConductor) { }
			public void SetSelection(bool selected) { }
			public void SetOverheadUIIcon(OverheadIconHolder holder, bool forceAppear) { }
			public void RemoveOverheadUIIcon() { }
			public void QueuePlayEmoteAnimation(AnimationSocial animationId, int loopCount, bool rotateTowardsCamera, Action onComplete = null) { }
		}

		private readonly GameObject room;
		private readonly PresentationCharacterManagerBase manager;

		public CharacterManagerTests()
		{
			UnityHost.Reset();
			room = new GameObject("Club");
			room.transform.position = new Vector3(10, 0, 20);
			room.AddComponent<TestRoom>().roomConductor = new RoomConductor { roomObject = room, roomSetupDataInfo = new RoomSetupDataInfo { name = "Club" } };
			var prefab = new GameObject("actor");
			prefab.SetActive(false);
			prefab.AddComponent<TestActor>();
			var game = new GameObject("game");
			game.AddComponent<PresentationClub>();
			manager = game.AddComponent<PresentationCharacterManagerBase>();
			typeof(PresentationCharacterManagerBase).GetField("characterActorPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, prefab);
		}

		public void Dispose() { UnityHost.Reset(); }

		private TestActor Create(int id)
		{
			manager.CreateCharacterRequest(new Person { id = id, name = "Visitor " + id, state = PersonState.Idle, roomName = "Club" });
			return (TestActor)manager.GetCharacterActor(id);
		}

		[Fact]
		public void CreatesAnActorAtTheRoomEntranceAndDestroysIt()
		{
			TestActor actor = Create(5);

			Assert.Same(room.transform, actor.transform.parent);
			Assert.True(actor.gameObject.activeSelf);
			Assert.Same(manager, actor.provider);
			Assert.Equal(DisplayMode.Normal, actor.mode);
			Assert.Equal(new Vector3(10, 0, 20), actor.position);

			manager.DestroyCharacterRequest(5);
			Assert.Null(manager.GetCharacterActor(5));
			Assert.True(actor == null);
		}

		[Fact]
		public void MovesAnActorToTheRoomCellItWasSentTo()
		{
			TestActor actor = Create(5);

			manager.MoveCharacterRequest(5, new RoomCoordinates { x = 2, y = 3 });

			Assert.Equal(new Vector3(12, 0, 23), actor.position);
		}

		[Fact]
		public void QueuesExercisesOnTheActorAndAnnouncesThem()
		{
			TestActor actor = Create(5);
			var heard = new List<string>();
			manager.onStartExercise += (person, equipmentId, animation, initiator, duration, flags, speed) => heard.Add("start " + person.id + " " + initiator);
			manager.onSwitchExercise += (person, animation, speed) => heard.Add("switch " + animation);
			manager.onEndExercise += (person, equipmentId, exercise, initiator, flags) => heard.Add("end " + equipmentId);

			manager.StartExerciseRequest(5, 7, new Exercise { id = 1, tier = 2 }, ExerciseInitiator.Player, TimeSpan.FromSeconds(30), 0);
			manager.SwitchExerciseRequest(5, new Exercise { id = 3, tier = 1 }, TimeSpan.FromSeconds(30));
			manager.EndExerciseRequest(5, 7, new Exercise { id = 3, tier = 1 }, ExerciseInitiator.Player, 0);
			manager.StartExerciseRequest(6, 7, new Exercise { id = 1, tier = 2 }, ExerciseInitiator.Player, TimeSpan.FromSeconds(30), 0);

			Assert.Equal(new[] { "start 7 tier 2", "switch tier 1", "end 7" }, actor.calls);
			Assert.Equal(new[] { "start 5 Player", "switch 3", "end 7" }, heard);
		}
	}
}

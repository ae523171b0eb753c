/*
 * Checks the character, equipment and navigation views on a simulated Unity host, which is reset
 * before and after every test so objects from one test never reach the next. Stub classes supply
 * person data, a destination provider, equipment lookups and walking settings. MakeActor builds an
 * actor under a room from these stubs, and Move starts a walk, advances the host in 0.1 s frames
 * and collects each movement result. The remaining tests drive navigation points, body
 * customisation, equipment markers and world position providers directly. They read back
 * transforms, animator parameters, layers and which children are active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Data.Person;
using Data.Person.Info;
using Data.Room;
using View.Actors;
using View.Actors.Helpers;
using View.Actors.NavigationHelpers;
using View.Actors.OverheadUI;
using View.Actors.Settings;
using View.Actors.Setup;
using View.Rooms;
using View.UI.OverheadUI;
using Xunit;

namespace Kingdom.Tests.View
{
	public class ActorsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance per test and disposes it afterwards, so resetting in both
		/// places isolates every test.
		/// </summary>
		public ActorsTests()
		{
			UnityHost.Reset();
		}

		public void Dispose()
		{
			UnityHost.Reset();
		}

		/// <summary>
		/// A fixed person whose id 7 matches the id MakeActor passes to Init; only state can be
		/// changed.
		/// </summary>
		class Person : IPersonInfo
		{
			public int id { get { return 7; } }
			public string name { get { return "Ann"; } }
			public PersonState state { get; set; }
			public string roomName { get { return "club"; } }
			public Data.Exercise workoutExercise { get { return null; } }
			public int workoutEquipmentId { get { return 0; } }
			public double exerciseTotalTime { get { return 0; } }
			public DateTime exerciseEndTime { get { return DateTime.MinValue; } }
			public bool isPlayerControllable { get { return true; } }
			public bool canBeTrainedByPlayer { get { return true; } }
			public bool isTraining { get { return false; } }
			public int stoppedAvoidanceDelta { get { return 0; } }
			public bool useExtendedIdleAnimation { get { return false; } }
			/// <summary>
			/// Three body parts, one for each of the three body part slots that SetupData creates.
			/// </summary>
			public PersonAppearance appearance { get; } = new PersonAppearance { bodyParts = new[] { new PersonAppearance.BodyPart(), new PersonAppearance.BodyPart(), new PersonAppearance.BodyPart() } };
		}

		/// <summary>
		/// Resolves every destination to target. A null target makes resolution fail and yields the
		/// zero vector, which is the case the Failed test uses.
		/// </summary>
		class Provider : ICharacterActorSharedDataProvider
		{
			public Vector3? target;
			public bool GetWorldPositionForDestination(ICharacterActor actor, CharacterDestination destination, out Vector3 worldPosition)
			{
				worldPosition = target ?? Vector3.zero;
				return target != null;
			}
			public GameObject GetCursorObject(CharacterCursorType type) { return null; }
		}

		/// <summary>
		/// Ignores the requested id and returns whatever actor is set, so a test can make equipment
		/// appear or vanish between calls. Its selection events accept and drop handlers.
		/// </summary>
		class Equipment : global::Presentation.Providers.IEquipmentInteractionProvider
		{
			public IEquipmentActor actor;
			public int selectedEquipmentId { get { return -1; } }
			public event Action<int, Data.Estate.Info.IEquipmentInfo> onEquipmentSelected { add { } remove { } }
			public event Action<int> onEquipmentDeselected { add { } remove { } }
			public IEquipmentActor GetEquipmentActor(int id) { return actor; }
		}

		class Settings : IMovementSettingsInfo
		{
			public MovementMode mode { get { return MovementMode.Walking; } }
			public int priorityDelta { get { return 0; } }
			public bool blendAnimations { get { return false; } }
		}

		/// <summary>
		/// Builds the smallest runtime setup a body accepts: three body part slots with no part
		/// sets, plus the given animation entries. The category and selector hashes are the names
		/// that BodyControllerSetsAnimationParameters reads back through the Animator.
		/// </summary>
		static RuntimeCharacterSetupData SetupData(params CharacterSetupData.AnimationsSetupData[] animations)
		{
			var rcsd = new RuntimeCharacterSetupData { csd = new CharacterSetupData { animationsSetup = animations, bodyParts = new CharacterSetupData.BodyPartSetupData[3] } };
			rcsd.bodyParts = new RuntimeCharacterSetupData.RuntimeBodyPartData[3];
			for (int i = 0; i < 3; i++)
			{
				// An empty partSets array means a slot has no variations until a test fills it, as
				// the body variation test does.
				rcsd.bodyParts[i] = new RuntimeCharacterSetupData.RuntimeBodyPartData { partSets = new GameObject[0][] };
				rcsd.csd.bodyParts[i] = new CharacterSetupData.BodyPartSetupData();
			}
			rcsd.animationCategoryParameterHash = Animator.StringToHash("category");
			rcsd.animationSelectorParameterHash = Animator.StringToHash("selector");
			return rcsd;
		}

		/// <summary>
		/// speed becomes the only entry in movementSpeeds, and the interaction rotation speed is 90
		/// degrees per second. The actor starts idle at the origin, in Normal display mode, with
		/// the conductor of the RoomView that owns its parent object.
		/// </summary>
		static ICharacterActor MakeActor(Provider provider, float speed)
		{
			GameObject room = new GameObject("room");
			RoomView roomView = room.AddComponent<RoomView>();
			GameObject go = new GameObject("actor");
			go.AddComponent<NavMeshAgent>();
			go.AddComponent<NavigationController>();
			go.AddComponent<Animator>();
			ICharacterActor actor = go.AddComponent<CharacterActorGame>();
			// Passing false keeps the local position at zero, so the actor sits at the room's
			// origin.
			go.transform.SetParent(room.transform, false);
			actor.Init(provider, 7, new Person { state = PersonState.Idle }, roomView.roomConductor, DisplayMode.Normal, SetupData(),
				new CharacterActorSettings { movementSpeeds = new[] { speed }, interactionRotationSpeed = 90 }, Vector3.zero, Quaternion.identity);
			return actor;
		}

		/// <summary>
		/// The destination itself is empty, so the Provider alone decides the world point. Each
		/// result reaches the list through the completion callback. For example, 5 frames are 0.5
		/// s, and at speed 10 that covers 5 units.
		/// </summary>
		static List<MovementResult> Move(ICharacterActor actor, int frames)
		{
			var results = new List<MovementResult>();
			actor.Move(new CharacterDestination(), new Settings(), (id, result) => results.Add(result));
			for (int i = 0; i < frames; i++)
				UnityHost.RunFrame(0.1f);
			return results;
		}

		[Fact]
		public void ActorWalksToDestinationGetsPortraitAndHidesOutsideNormalMode()
		{
			var provider = new Provider { target = new Vector3(2, 0, 0) };
			ICharacterActor actor = MakeActor(provider, 10);
			var positions = new List<RoomCoordinates>();
			((CharacterActor)actor).onCharacterActorPositionUpdated += (id, cell, yaw) => positions.Add(cell);

			// Five frames at speed 10 cover up to 5 units, more than the 2 needed, so the walk is
			// expected to complete exactly once.
			List<MovementResult> results = Move(actor, 5);
			CharacterPortrait portrait = ((CharacterActor)actor).GetPortrait();
			// The obstacle and the child are added only after Init. The layer assertion below
			// therefore expects the display mode change to reach children created later.
			actor.gameObject.AddComponent<NavMeshObstacle>();
			new GameObject("child").transform.SetParent(actor.gameObject.transform, false);
			((CharacterActor)actor).SetDisplayMode(DisplayMode.ShowActorAndOverheadUI);

			Assert.Equal(new[] { MovementResult.Complete }, results);
			Assert.Equal(new Vector3(2, 0, 0), actor.position);
			// The last reported room cell must match the final world x of 2.
			Assert.Equal(2, positions[positions.Count - 1].x);
			// A second GetPortrait call must return the cached instance, not build a new one.
			Assert.Same(portrait, ((CharacterActor)actor).GetPortrait());
			Assert.False(portrait.gameObject.activeSelf);
			Assert.Equal(LayerMask.NameToLayer("Hidden"), actor.gameObject.transform.Find("child").gameObject.layer);
			Assert.Equal(0, portrait.gameObject.layer);
		}

		[Fact]
		public void MovementReportsFailedStoppedAndStuck()
		{
			// Without a target the provider fails, and a single frame is enough to report Failed.
			ICharacterActor failing = MakeActor(new Provider(), 10);
			Assert.Equal(new[] { MovementResult.Failed }, Move(failing, 1));

			// At speed 1, three frames move only 0.3 of the 5 units, so StopMovement interrupts a
			// walk that is still running and reports Stopped.
			ICharacterActor stopped = MakeActor(new Provider { target = new Vector3(5, 0, 0) }, 1);
			List<MovementResult> results = Move(stopped, 3);
			stopped.StopMovement();
			Assert.Equal(new[] { MovementResult.Stopped }, results);

			// At speed 0 the actor never advances. Twenty frames (2 s) report nothing, but one
			// long 1.5 s frame is expected to report Stuck.
			ICharacterActor stuck = MakeActor(new Provider { target = new Vector3(5, 0, 0) }, 0);
			results = Move(stuck, 20);
			Assert.Empty(results);
			UnityHost.RunFrame(1.5f);
			Assert.Equal(new[] { MovementResult.Stuck }, results);

			// An exercise whose equipment is missing, or goes away while it runs, leaves the actor free to move.
			var provider = new Provider { target = new Vector3(2, 0, 0) };
			ICharacterActor exercising = MakeActor(provider, 10);
			var equipment = new Equipment();
			// The equipment has no actor yet, so the queued exercise cannot hold the person and
			// the walk still completes.
			exercising.QueueEquipmentExercise(1, equipment, 1, 0, ExerciseInitiator.Player, TimeSpan.Zero, 0, 1f);
			Assert.Equal(new[] { MovementResult.Complete }, Move(exercising, 5));
			// Here the equipment exists while the exercise runs for a frame. It is then removed
			// before the end is queued, and a new walk must still complete at the new target.
			equipment.actor = new GameObject("equipment").AddComponent<EquipmentActor>();
			exercising.QueueEquipmentExercise(1, equipment, 1, 0, ExerciseInitiator.Player, TimeSpan.Zero, 0, 1f);
			UnityHost.RunFrame(0.1f);
			equipment.actor = null;
			exercising.QueueEquipmentExerciseEnd(1, equipment, 0);
			provider.target = new Vector3(0, 0, 3);
			Assert.Equal(new[] { MovementResult.Complete }, Move(exercising, 5));
			Assert.Equal(new Vector3(0, 0, 3), exercising.position);
		}

		/// <summary>
		/// Two look-at jobs are queued together, and the second must not start turning until the
		/// first has called back.
		/// </summary>
		[Fact]
		public void QueuedJobsRunOneAfterAnother()
		{
			CharacterActor actor = (CharacterActor)MakeActor(new Provider(), 10);
			var done = new List<string>();

			actor.QueueLookAt(new Vector3(1, 0, 0), () => done.Add("right"));
			actor.QueueLookAt(new Vector3(0, 0, -1), () => done.Add("back"));
			// With the 90 degrees per second set in MakeActor, six 0.2 s frames (1.2 s) finish the
			// 90 degree turn to +x but not the later turn to −z.
			for (int i = 0; i < 6; i++)
				UnityHost.RunFrame(0.2f);
			Assert.Equal(new[] { "right" }, done);
			Assert.Equal(90f, actor.transform.rotation.eulerAngles.y, 1);

			// A further 2.4 s completes the second quarter turn, from a yaw of 90 to 180.
			for (int i = 0; i < 12; i++)
				UnityHost.RunFrame(0.2f);
			Assert.Equal(new[] { "right", "back" }, done);
			Assert.Equal(180f, actor.transform.rotation.eulerAngles.y, 1);
		}

		[Fact]
		public void NavigationPointSnapsAtZeroAndTweensOtherwise()
		{
			GameObject go = new GameObject("mover");
			// The two-argument point is expected to place the object at once: the enumerator ends
			// on its first step.
			var snapped = new NavigationPoint(new Vector3(1, 0, 0), Quaternion.Euler(0, 90, 0)).InterpolateTo(go);
			Assert.False(snapped.MoveNext());
			Assert.Equal(new Vector3(1, 0, 0), go.transform.position);

			// With both extra arguments at −1 the point is expected to leave the object where it
			// is.
			var ignored = new NavigationPoint(new Vector3(9, 0, 0), Quaternion.identity, -1, -1).InterpolateTo(go);
			Assert.False(ignored.MoveNext());
			Assert.Equal(new Vector3(1, 0, 0), go.transform.position);

			// Durations of 1 make a tween that yields one CustomYieldInstruction and moves the
			// object from x 1 to x 3 over one second.
			var tween = new NavigationPoint(new Vector3(3, 0, 0), Quaternion.identity, 1, 1).InterpolateTo(go);
			Assert.True(tween.MoveNext());
			var wait = (CustomYieldInstruction)tween.Current;
			UnityHost.RunFrame(0.5f);
			// Halfway through the second, x is halfway from 1 to 3.
			Assert.Equal(2f, go.transform.position.x, 3);
			Assert.True(wait.keepWaiting);
			UnityHost.RunFrame(0.5f);
			Assert.False(wait.keepWaiting);
			Assert.Equal(new Vector3(3, 0, 0), go.transform.position);
			Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, go.transform.rotation), 2);
		}

		[Fact]
		public void BodyControllerSetsAnimationParameters()
		{
			GameObject go = new GameObject("body");
			Animator animator = go.AddComponent<Animator>();
			var controller = new AnimatorOverrideController();
			animator.runtimeAnimatorController = controller;
			CharacterBodyController body = go.AddComponent<CharacterBodyController>();
			var clip = new AnimationClip();
			// Walking chooses its clip through the selector parameter index. Social swaps the clip
			// named social in the override controller, and its category value is 3.
			RuntimeCharacterSetupData rcsd = SetupData(
				new CharacterSetupData.AnimationsSetupData { name = "Walking", categoryParameterValue = 2, mode = CharacterSetupData.AnimationsSetupData.Mode.SetSelectorParameterIndex },
				new CharacterSetupData.AnimationsSetupData { name = "Social", categoryParameterValue = 3, mode = CharacterSetupData.AnimationsSetupData.Mode.OverrideAnimationClip, overrideClipName = "social" });
			// The outer array follows animationsSetup order: Walking has no clips and Social has
			// one.
			rcsd.animations = new[] { new AnimationClip[0], new[] { clip } };
			body.Customize(rcsd, new Person().appearance);

			// The return value is the position of the animation in the setup list, and −1 for an
			// unknown name. The speed argument becomes the animator speed.
			Assert.Equal(0, body.SetAnimation("Walking", 1, 0.5f));
			Assert.True(body.IsAnimation("Walking", 1));
			Assert.Equal(0.5f, animator.speed);
			Assert.Equal(1, body.SetAnimation("Social", 0, 1f));
			Assert.Same(clip, controller["social"]);
			Assert.Equal(3, animator.GetInteger("category"));
			// After Social is set, Walking no longer counts as the current animation.
			Assert.False(body.IsAnimation("Walking"));
			Assert.Equal(-1, body.SetAnimation("Swimming", 0, 1f));
			Assert.False(body.IsAnimation("Swimming"));
		}

		[Fact]
		public void BodyControllerShowsTheVariationOfTheMoodAndBodyType()
		{
			RuntimeCharacterSetupData rcsd = SetupData();
			for (int i = 0; i < 3; i++)
			{
				// Slot 0, the head, gets one variation and the others get two, each with two
				// meshes. A name such as 1_1_0 means slot 1, variation 1, mesh 0.
				var sets = new GameObject[i == 0 ? 1 : 2][];
				for (int v = 0; v < sets.Length; v++)
					sets[v] = new[] { Part(i + "_" + v + "_0"), Part(i + "_" + v + "_1") };
				rcsd.bodyParts[i].partSets = sets;
			}
			GameObject go = new GameObject("body");
			CharacterBodyController body = go.AddComponent<CharacterBodyController>();
			var appearance = new Person().appearance;
			foreach (var part in appearance.bodyParts)
				part.meshIdx = 1;
			appearance.bodyType = PersonAppearance.BodyType.Female;

			body.Customize(rcsd, appearance);
			// meshIdx 1 selects the second mesh everywhere. Female selects variation 1 for torso
			// and legs, while the head, having one variation, stays on 0.
			Assert.Equal(new[] { "0_0_1", "1_1_1", "2_1_1" }, Active(go));
			appearance.bodyType = PersonAppearance.BodyType.Male;
			appearance.bodyParts[1].meshIdx = 0;
			body.Customize(rcsd, appearance);
			// Male selects variation 0 for every slot, and the torso follows its new meshIdx of 0
			// only for the chosen variation's mesh 1. The expected names show which objects stay
			// active.
			Assert.Equal(new[] { "0_0_1", "1_0_1", "2_0_1" }, Active(go));

			// A head mesh index out of range leaves the head without variations; the other parts still switch.
			CharacterBodyController other = new GameObject("other").AddComponent<CharacterBodyController>();
			other.transform.position = new Vector3(3, 0, 4);
			// The head has only two meshes, so index 5 is out of range. The test expects no head
			// part to become active, while torso and legs follow the Female body type.
			appearance.bodyParts[0].meshIdx = 5;
			other.Customize(rcsd, appearance);
			appearance.bodyType = PersonAppearance.BodyType.Female;
			other.Customize(rcsd, appearance);
			Assert.Equal(new[] { "1_1_0", "2_1_1" }, Active(other.gameObject));
			// The torso bounds are expected to be centred at zero even though the object sits at
			// (3, 0, 4). An absent head gives default Bounds.
			Assert.Equal(Vector3.zero, other.GetBodyPartBounds(PersonAppearance.BodyPart.PartType.Torso).center);
			Assert.Equal(new Bounds(), other.GetBodyPartBounds(PersonAppearance.BodyPart.PartType.Head));
		}

		/// <summary>
		/// Each part's mesh carries the same name as its object, so a renderer can be matched back
		/// to its slot, variation and mesh.
		/// </summary>
		static GameObject Part(string name)
		{
			GameObject part = new GameObject(name);
			part.AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh { name = name };
			return part;
		}

		/// <summary>
		/// Only direct children are scanned, in hierarchy order, which fixes the order of the
		/// expected name arrays.
		/// </summary>
		static string[] Active(GameObject go)
		{
			var names = new List<string>();
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					names.Add(child.name);
			return names.ToArray();
		}

		[Fact]
		public void MarkersArePlacedAroundTheSizeAndShowWhereTheRoomGoesOn()
		{
			EquipmentMovementMarker marker = new GameObject("marker").AddComponent<EquipmentMovementMarker>();
			marker.minXMarker = new GameObject("minX");
			marker.maxXMarker = new GameObject("maxX");
			marker.minYMarker = new GameObject("minY");
			marker.maxYMarker = new GameObject("maxY");
			Func<bool[]> shown = () => new[] { marker.minXMarker.activeSelf, marker.maxXMarker.activeSelf, marker.minYMarker.activeSelf, marker.maxYMarker.activeSelf };

			// Heading 1 is expected to turn the marker to a local yaw of 270 degrees.
			marker.UpdateSize(new Vector2(2, 4), 1, 0);
			Assert.Equal(270f, marker.transform.localRotation.eulerAngles.y, 2);
			// The zero size still leaves the markers at half of the earlier 2 by 4 size, for
			// example minX at −1 and minY at −2. Heading 0 resets the yaw to 0.
			marker.UpdateSize(Vector2.zero, 0, 0);
			Assert.Equal(new Vector3(-1, 0, 0), marker.minXMarker.transform.localPosition);
			Assert.Equal(new Vector3(0, 0, -2), marker.minYMarker.transform.localPosition);
			Assert.Equal(new Vector3(0, 0, 2), marker.maxYMarker.transform.localPosition);
			Assert.Equal(0f, marker.transform.localRotation.eulerAngles.y, 2);

			var room = new RoomCoordinates(5, 5);
			// In the 5 by 5 room, a placement at x 0 hides the min X marker and leaves the other
			// three showing.
			marker.UpdateState(new EquipmentPlacement { position = new RoomCoordinates(0, 3), heading = 0 }, new RoomCoordinates(2, 1), room, false);
			Assert.Equal(new[] { false, true, true, true }, shown());
			// A 1 by 2 size at heading 1 placed at (3, 3) is expected to hide only the max X
			// marker.
			marker.UpdateState(new EquipmentPlacement { position = new RoomCoordinates(3, 3), heading = 1 }, new RoomCoordinates(1, 2), room, false);
			Assert.Equal(new[] { true, false, true, true }, shown());
			// With the final flag set, heading 0 shows only the X pair and heading 3 only the Y
			// pair.
			marker.UpdateState(new EquipmentPlacement { position = new RoomCoordinates(1, 1), heading = 0 }, new RoomCoordinates(1, 1), room, true);
			Assert.Equal(new[] { true, true, false, false }, shown());
			marker.UpdateState(new EquipmentPlacement { position = new RoomCoordinates(1, 1), heading = 3 }, new RoomCoordinates(1, 1), room, true);
			Assert.Equal(new[] { false, false, true, true }, shown());
		}

		/// <summary>
		/// Only position, displayMode and defaultWorldPositionProvider hold state; every other
		/// member returns null or does nothing.
		/// </summary>
		class FakeActor : IActor<int>
		{
			public DisplayMode displayMode { get; set; }
			public Transform root { get { return null; } }
			public GameObject gameObject { get { return null; } }
			public Vector3 position { get; set; }
			public void Lock() { }
			public void Unlock() { }
			public NavigationAgent obstacle { get { return null; } }
			public GameObject actionArea { get { return null; } }
			public IWorldPositionProvider defaultWorldPositionProvider { get; set; }
			public UnityEngine.Object contentObject { get { return null; } }
			public T GetContentObject<T>() where T : UnityEngine.Object { return null; }
		}

		[Fact]
		public void WorldPositionProvidersFollowActorAndCollider()
		{
			var actor = new FakeActor { position = new Vector3(1, 0, 1) };
			// Follows the actor's current position plus a fixed offset of (0, 2, 0), so moving the
			// actor to (3, 0, 1) gives (3, 2, 1).
			IWorldPositionProvider shifted = new ActorPositionWorldPositionProvider<int>(actor, new Vector3(0, 2, 0));
			actor.position = new Vector3(3, 0, 1);
			Assert.Equal(new Vector3(3, 2, 1), shifted.GetWorldPosition());
			// With allowUpdate off, the last computed point is kept even though the actor moves to
			// the origin.
			shifted.allowUpdate = false;
			actor.position = Vector3.zero;
			Assert.Equal(new Vector3(3, 2, 1), shifted.GetWorldPosition());
			// The provider counts as enabled only once the actor's display mode is changed from
			// the default to ShowActorAndOverheadUI.
			Assert.False(shifted.enabled);
			actor.displayMode = DisplayMode.ShowActorAndOverheadUI;
			Assert.True(shifted.enabled);

			actor.defaultWorldPositionProvider = shifted;
			// With both flags set, the offset is added to the actor's default provider, which
			// gives (3, 2, 1) + (1, 1, 1) = (4, 3, 2).
			IWorldPositionProvider chained = new ActorPositionWorldPositionProvider<int>(actor, Vector3.one, true, true);
			Assert.Equal(new Vector3(4, 3, 2), chained.GetWorldPosition());

			GameObject character = new GameObject("character");
			// The provider is added while the object is inactive, and the collider child is
			// attached before activation. For a 1 by 2 by 1 box at x 5 the expected point is (5,
			// 1, 0).
			character.SetActive(false);
			IWorldPositionProvider overhead = character.AddComponent<CharacterOverheadWorldPositionProvider>();
			GameObject body = new GameObject("body");
			body.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
			body.transform.SetParent(character.transform, false);
			character.SetActive(true);
			character.transform.position = new Vector3(5, 0, 0);
			Assert.Equal(new Vector3(5, 1, 0), overhead.GetWorldPosition());
		}
	}
}

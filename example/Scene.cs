/*
 * Builds by hand what a Unity scene and its prefabs would supply: a camera, the GUI tree, the
 * room, particles, the "Game" object with its logic and presentation components, and Escape/Cancel
 * handlers. A prefab here is an inactive root object, so its components stay asleep until a copy
 * is made. Child creates UI objects with a RectTransform. BuildGame adds its components while
 * "Game" is inactive, fills serialized members through Set by reflection and only then activates
 * it, so every Awake sees its fields filled in. Bridge is the last component added to "Game".
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using BridgeBinder;
using Data.Person;
using Logic.Core;
using Logic.Persons.Facade;
using Logic.PlayerProfile.Facade;
using Logic.Quests.Style;
using Logic.Quests.Visitor;
using Logic.Rooms.Facade;
using Logic.Trainers.Facade;
using Presentation.Facades;
using View.Actions;
using View.Actors;
using View.Actors.Helpers;
using View.Actors.NavigationHelpers;
using View.Actors.Settings;
using View.Actors.Setup;
using View.CameraHelpers;
using View.Rooms;
using View.UI;
using View.UI.OverheadUI;
using View.UI.OverheadUI.Components;

namespace Example
{
	/// <summary>
	/// What Unity loads from the scene and its prefabs, built by hand; serialized fields are set as Unity's
	/// serializer would, before the component's Awake.
	/// </summary>
	public static class Scene
	{
		/// <summary>
		/// Order: camera, GUI, room, particles, game, and last the input handlers, whose close
		/// action needs the GUIRoot returned by BuildGUI.
		/// </summary>
		public static void Build()
		{
			// The game's code seeds no random numbers: a fixed seed makes every run the same.
			UnityEngine.Random.InitState(1);
			var camera = new GameObject("Main Camera");
			// At (0, 10, -10) with a 45° downward pitch, the camera looks at the world origin.
			camera.transform.position = new Vector3(0f, 10f, -10f);
			camera.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
			camera.AddComponent<Camera>();
			camera.AddComponent<CameraController>();

			GUIRoot gui = BuildGUI();

			var room = new GameObject("Club");
			room.AddComponent<RoomView>();

			var particles = new GameObject("TrainerParticlesXP");
			new GameObject("particles").AddComponent<ParticleSystem>().transform.SetParent(particles.transform, false);
			particles.AddComponent<TrainerParticlesXP>();

			BuildGame();

			// The Escape key and the Cancel button share one action that calls
			// gui.windows.ShowDefault.
			UnityAction close = () => gui.windows.ShowDefault();
			var keys = new GameObject("EscapeKey");
			var key = keys.AddComponent<KeyInputHandler>();
			key.keyCodes = new[] { KeyCode.Escape };
			key.onKeyDown = new UnityEvent();
			key.onKeyDown.AddListener(close);
			var buttons = new GameObject("CancelButton");
			var button = buttons.AddComponent<ButtonInputHandler>();
			button.buttonNames = new[] { "Cancel" };
			button.onButtonDown = new UnityEvent();
			button.onButtonDown.AddListener(close);
		}

		static GUIRoot BuildGUI()
		{
			// The canvas root and the tutorial overlay are both sized to the current screen.
			var root = new GameObject("_GUIRoot", typeof(RectTransform), typeof(Canvas));
			((RectTransform)root.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
			var windows = Child(root, "windows", true);
			var trainers = Child(windows, "trainers", false);
			var item = Child(Child(trainers, "items", true), "item", false);
			// The slot prefab gets its aliased task markers before TrainerClientInfoView is added,
			// so every copy carries the full child tree.
			var slot = Prefab("TrainerClientSlot");
			// The row's hire part and the slot's task markers sit in the panels that their view modes switch.
			Aliased(Child(item, "hire", true), "btnHire", "hirePrice", "hirePriceIcon");
			Aliased(Child(slot, "inProgress", false), "task0", "task1", "task2", "taskDone0", "taskDone1", "taskDone2");
			slot.AddComponent<TrainerClientInfoView>();
			item.AddComponent<TrainersViewItem>().clientSlotPrefab = slot;
			// The HUD trainer panel holds four instances of the same slot prefab.
			var clients = Child(Child(Child(Child(root, "hud", true), "personPanel", false), "trainer", true), "clients", true);
			for (int i = 0; i < 4; i++)
				View.UI.Base.UIBaseView.InstantiatePrefab(slot, clients.transform, "TrainerClientSlot_" + i, 1f);

			// Awake at load, as a scene wakes its objects, then hidden until a hint shows it.
			var tooltip = Child(root, "tooltip", true);
			tooltip.AddComponent<CanvasGroup>();
			tooltip.AddComponent<TooltipView>();
			tooltip.SetActive(false);

			var tutorial = Child(root, "tutorial", false);
			((RectTransform)tutorial.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
			foreach (string part in new[] { "left", "right", "top", "bottom", "center" })
				Child(tutorial, part + "ShadowPart", true).AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.7f);
			tutorial.AddComponent<TutorialMsgView>();
			return root.AddComponent<GUIRoot>();
		}

		static void BuildGame()
		{
			var game = new GameObject("Game");
			// Kept inactive so that no Awake runs before every member is set; it is activated
			// again at the end of this method.
			game.SetActive(false);
			game.AddComponent<GameCoreComponent>();
			game.AddComponent<LogicTrainers>();
			game.AddComponent<LogicRoomManagerDemo>();
			game.AddComponent<StyleWindowLogic>();
			game.AddComponent<LogicPlayerProfile>();
			game.AddComponent<LogicCharacterManager>();
			game.AddComponent<VisitorQuestsManager>();

			var equipment = Prefab("Equipment");
			equipment.AddComponent<EquipmentActor>();
			// Set reaches members of any visibility, including base-class ones that a plain
			// assignment could not reach.
			Set(game.AddComponent<PresentationClub>(), "equipmentPrefab", equipment);

			var characters = game.AddComponent<PresentationCharacterManagerGame>();
			Set(characters, "characterOverheadIconPrefab", Icon<SingleActionIcon>("OverheadIcon"));
			Set(characters, "charTrainClientOverheadIconPrefab", Icon<SingleActionIcon>("ClientOverheadIcon"));
			Set(characters, "characterOverheadFadingIconPrefab", Icon<AnimatedActionIcon>("FadingIcon"));
			Set(characters, "characterOverheadAnimatedIconPrefab", Icon<SingleActionAnimatedIcon>("AnimatedIcon"));
			// An array holding one cursor prefab.
			Set(characters, "cursorPrefabs", new[] { Prefab("SelectionCursor") });
			Set(characters, "moveDestinationCursorPrefab", Prefab("MoveDestinationCursor"));
			Set(characters, "characterActorPrefab", Actor());
			Set(characters, "runtimeCharacterSetupData", SetupData());
			Set(characters, "characterActorSettings", new CharacterActorSettings
			{
				movementSpeeds = new[] { 2f, 4f }, interactionRotationSpeed = 360f, rotateToCameraSpeed = 360f, moveStartRotationSpeed = 360f,
				selectionPingScale = new Vector3(1.2f, 1.2f, 1.2f), selectionPingTime = 0.3f
			});

			var trainers = game.AddComponent<PresentationTrainers>();
			Set(trainers, "characterOverheadTrainerLevelUpPrefab", Icon<SingleActionIcon>("LevelUpIcon"));
			Set(trainers, "characterOverheadTrainerXPPrefab", Icon<SingleActionIcon>("XPIcon"));
			game.AddComponent<StyleWindowPresenter>();
			game.AddComponent<PresentationQuests>();
			var profile = game.AddComponent<PresentationPlayerProfileBase>();
			var storageIcon = new GameObject("StorageIcon");
			storageIcon.AddComponent<SingleActionIcon>();
			// The "icon" member is set on the storageOverheadIcon object itself, not on the
			// profile component.
			Set(profile.storageOverheadIcon, "icon", storageIcon.AddComponent<OverheadUIIcon>());
			game.AddComponent<PresentationUltimateShop>();
			game.AddComponent<Bridge>();
			game.SetActive(true);
		}

		static GameObject Actor()
		{
			// The character prefab has a NavMeshAgent, an Animator with an empty override
			// controller, navigation and body controllers, and CharacterActorGame. Its "shadow"
			// child's MeshRenderer goes into shadowRenderer.
			var actor = Prefab("Character");
			actor.AddComponent<NavMeshAgent>();
			actor.AddComponent<Animator>().runtimeAnimatorController = new AnimatorOverrideController();
			actor.AddComponent<NavigationController>();
			actor.AddComponent<CharacterBodyController>();
			actor.AddComponent<CharacterActorGame>();
			var shadow = Child(actor, "shadow", true).AddComponent<MeshRenderer>();
			Set(actor.GetComponent<CharacterActorGame>(), "shadowRenderer", shadow);
			return actor;
		}

		static RuntimeCharacterSetupData SetupData()
		{
			// Three body parts, animator parameter hashes computed from their names, and area
			// masks of -1, which set every bit.
			var setup = new RuntimeCharacterSetupData
			{
				csd = new CharacterSetupData { animationsSetup = new CharacterSetupData.AnimationsSetupData[0], bodyParts = new CharacterSetupData.BodyPartSetupData[3] },
				bodyParts = new RuntimeCharacterSetupData.RuntimeBodyPartData[3],
				animationCategoryParameterHash = Animator.StringToHash("category"),
				animationSelectorParameterHash = Animator.StringToHash("selector"),
				animationForceSwitchParameterHash = Animator.StringToHash("forceSwitch"),
				normalWalkAreaMask = -1, transferAreaMask = -1
			};
			// A set of three meshes per variation: one per visible mood for the head, per body type for the rest.
			int[] variations = { Enum.GetNames(typeof(PersonAppearance.VisibleMood)).Length, Enum.GetNames(typeof(PersonAppearance.BodyType)).Length, Enum.GetNames(typeof(PersonAppearance.BodyType)).Length };
			// VisibleMood has 1 member and BodyType has 2, so variations is {1, 2, 2}. That gives
			// 1 set for the head and 2 each for torso and legs, 3 meshes per set: 15 prefabs named
			// like "Head_0_0" or "Legs_1_2".
			for (int i = 0; i < 3; i++)
			{
				setup.csd.bodyParts[i] = new CharacterSetupData.BodyPartSetupData { baseMaterials = new Material[0] };
				var sets = new GameObject[variations[i]][];
				for (int v = 0; v < sets.Length; v++)
				{
					sets[v] = new GameObject[3];
					for (int m = 0; m < 3; m++)
					{
						sets[v][m] = Prefab((PersonAppearance.BodyPart.PartType)i + "_" + v + "_" + m);
						// Each mesh takes its prefab's name, so the mesh chosen for a body part
						// can be told by name.
						sets[v][m].AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh { name = sets[v][m].name };
					}
				}
				setup.bodyParts[i] = new RuntimeCharacterSetupData.RuntimeBodyPartData { partSets = sets, partTextures = new Texture2D[0] };
			}
			return setup;
		}

		/// <summary>
		/// Returns the T component of a new inactive prefab that also carries an OverheadUIIcon.
		/// </summary>
		static T Icon<T>(string name) where T : Component
		{
			var icon = Prefab(name);
			icon.AddComponent<OverheadUIIcon>();
			return icon.AddComponent<T>();
		}

		/// <summary>
		/// A prefab asset: kept inactive, out of the scene's roots' way.
		/// </summary>
		static GameObject Prefab(string name)
		{
			var prefab = new GameObject(name);
			prefab.SetActive(false);
			return prefab;
		}

		static GameObject Child(GameObject parent, string name, bool active)
		{
			var child = new GameObject(name, typeof(RectTransform));
			// worldPositionStays false keeps the local values the new object already has; the
			// active flag is applied after parenting.
			child.transform.SetParent(parent.transform, false);
			child.SetActive(active);
			return child;
		}

		/// <summary>
		/// One active child per alias, each with a UIGenericView whose alias equals the child's
		/// name.
		/// </summary>
		static void Aliased(GameObject panel, params string[] aliases)
		{
			foreach (string alias in aliases)
				Child(panel, alias, true).AddComponent<View.UI.Base.UIGenericView>().alias = alias;
		}

		/// <summary>
		/// Walks from the runtime type up through its base types, checking declared fields and then
		/// properties of any visibility. The first match wins, so a derived member hides a base
		/// member of the same name. If nothing matches it throws MissingMemberException naming the
		/// runtime type.
		/// </summary>
		static void Set(object target, string name, object value)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo field = type.GetField(name, flags);
				if (field != null)
				{
					field.SetValue(target, value);
					return;
				}
				PropertyInfo property = type.GetProperty(name, flags);
				if (property != null)
				{
					property.SetValue(target, value);
					return;
				}
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}
	}
}

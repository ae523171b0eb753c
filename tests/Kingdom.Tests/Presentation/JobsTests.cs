/*
 * Presentation tests that drive the running scene through SceneFixture's command lines: clicks on
 * hierarchy paths or floor points, key presses, waits in seconds and typing. They then read back
 * visibility, label text and game-core state. xUnit builds a new fixture for each test, so each
 * test starts from a freshly started scene. Inside a test, commands must stay in order, because
 * each click relies on the window or selection left by the one before. Some tests set core fields
 * directly to reach a state quickly, such as the profile level, tutorial blocking or trainer
 * experience.
 */
using System.Linq;
using Data.Person;
using Logic.Persons;
using Logic.Trainers.Facade;
using Presentation.Facades;
using UnityEngine;
using View.UI;
using Xunit;
using Example;

namespace Kingdom.Tests.Presentation
{
	/// <summary>
	/// One test per presentation job, through the start's scene and commands.
	/// </summary>
	public class JobsTests : SceneFixture
	{
		[Fact]
		public void TrainersWindowIsLockedBelowTheFirstUnlockAndHasARowPerUnlock()
		{
			// At level 1, below the first trainer unlock, the trainers button shows its lock, its
			// window stays shut and the HQ caption names level 2.
			core.profile.level = 1;
			Run("wait 0.1", "click _GUIRoot/hud/btnTrainers", "click _GUIRoot/hud/btnHQ");
			Assert.False(Shown("_GUIRoot/windows/trainers"));
			Assert.True(Shown("_GUIRoot/hud/btnTrainers/lock"));
			Assert.Equal("Unlocks at level 2", Text("_GUIRoot/windows/hq/trainersLock/caption"));

			// Escape closes HQ so that reopening it shows the window without the lock at the new
			// level.
			core.profile.level = 2;
			Run("key Escape", "click _GUIRoot/hud/btnHQ");
			Assert.False(Shown("_GUIRoot/windows/hq/trainersLock"));
			// The modal message from hiring must be closed before the trainers window is opened
			// again.
			Run("click _GUIRoot/windows/hq/btnStaff", "click " + Trainers + "item0/hire/btnHire", "click _GUIRoot/tutorial/modalMsgView/btnClose", "click _GUIRoot/hud/btnTrainers");
			// Three rows are active: hired Mike with info instead of hire, a hireable row priced
			// 300, and a row that shows its hire panel without a button.
			Assert.Equal(3, Host.Find(Trainers.TrimEnd('/')).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
			Assert.Equal("Mike", Text(Trainers + "item0/name"));
			Assert.Equal("Level 1", Text(Trainers + "item0/level"));
			Assert.True(Shown(Trainers + "item0/info") && !Shown(Trainers + "item0/hire"));
			Assert.Equal("300", Text(Trainers + "item1/hire/hirePrice"));
			Assert.True(Shown(Trainers + "item1/hire/btnHire") && Shown(Trainers + "item1/hire"));
			Assert.True(Shown(Trainers + "item2/hire") && !Shown(Trainers + "item2/hire/btnHire"));
		}

		[Fact]
		public void HiringPaysNamesTheTrainerAndClosesTheWindowUnlessATutorialBlocks()
		{
			// While tutorials are forced to block, the hire click does nothing: the window stays
			// open and no trainer exists.
			core.quests.tutorial.forceBlockTutorialsStart = true;
			Run("click _GUIRoot/hud/btnTrainers", "click " + Trainers + "item0/hire/btnHire");
			Assert.True(Shown("_GUIRoot/windows/trainers"));
			Assert.Empty(Game<LogicTrainers>().trainers);

			// Once unblocked, the same click costs 100, shows the join message, closes the window
			// and puts Mike in the club.
			core.quests.tutorial.forceBlockTutorialsStart = false;
			int money = core.profile.money;
			Run("click " + Trainers + "item0/hire/btnHire");
			Assert.False(Shown("_GUIRoot/windows/trainers"));
			Assert.Equal("Mike joins your club!", Text("_GUIRoot/tutorial/modalMsgView/txtContent"));
			Assert.Equal(money - 100, core.profile.money);
			Assert.True(Shown("Club/Mike"));
		}

		[Fact]
		public void AssigningMakesTheSelectedVisitorAClient()
		{
			// The 20-second wait lets the visitors arrive before one is clicked.
			Hire();
			Run("wait 20", "click Club/Visitor 3");
			Assert.True(Shown(Visitor + "btnAssignTrainer"));
			// The assign row button closes the window and turns the visitor into a
			// PersonTrainerClient, keeping its name, panel and selection cursor.
			Run("click " + Visitor + "btnAssignTrainer", "click " + Trainers + "item0/btnAssign");
			Assert.False(Shown("_GUIRoot/windows/trainers"));
			Assert.IsType<PersonTrainerClient>(core.persons.persons.Values.Single(p => p.name == "Visitor 3"));
			Assert.Equal("Visitor 3", Text(Visitor + "name"));
			Assert.True(Shown("Club/Visitor 3/SelectionCursor(Clone)"));
			Run("click _GUIRoot/hud/btnTrainers");
			// Mike has one client slot at level 1, so after one assignment his row shows the slot
			// in progress and the full marker.
			Assert.True(Shown(Trainers + "item0/clientsHolder/TrainerClientSlot_0/inProgress/task2"));
			Assert.False(Shown(Trainers + "item0/clientsHolder/TrainerClientSlot_0/inProgress/taskDone0"));
			Assert.True(Shown(Trainers + "item0/btnFull"));
		}

		[Fact]
		public void TrainingGivesExperienceAndTheLevelUpIconLevelsTheTrainerUp()
		{
			Hire();
			Run("wait 20");
			Assign("Visitor 3");
			// The particle system is taken before the long wait so its play count can be checked
			// afterwards.
			var particles = Host.Find("TrainerParticlesXP/particles").GetComponent<ParticleSystem>();
			Run("key Escape", "wait 300");
			Assert.True(particles.playCount > 0 && particles.lastBurst > 0);
			Run("click _GUIRoot/hud/btnTrainers");
			Assert.True(Shown(Trainers + "item0/clientsHolder/TrainerClientSlot_0/done"));
			Run("key Escape");
			// The camera position is recorded to show that clicking the level-up icon moves the
			// view.
			var camera = Host.Find("Main Camera").transform.position;
			Run("click Club/Mike/LevelUpIcon(Clone)", "wait 2");
			// Level 2 shows 0 against a target of 12, where level 1 targets 6.
			Assert.Equal("Level 2", Text(Trainer + "level"));
			Assert.Equal("0/12", Text(Trainer + "expTxt"));
			Assert.NotEqual(camera, Host.Find("Main Camera").transform.position);
			((PersonTrainer)Person("Mike")).experience = 12;
			// With experience set straight to the 12 target, moving the selection away and back to
			// Mike lets btnLvlUp raise him to level 3.
			Run("click Club/Visitor 2", "click Club/Mike", "click " + Trainer + "btnLvlUp");
			Assert.Equal("Level 3", Text(Trainer + "level"));

			var mike = (PersonTrainer)Person("Mike");
			// Even after Mike's character is destroyed, an XP update still plays the particles
			// once within 0.1 seconds.
			Game<PresentationCharacterManagerGame>().DestroyCharacterRequest(mike.id);
			int played = particles.playCount;
			Game<LogicTrainers>().OnXpUpdate(mike, 1);
			Run("wait 0.1");
			Assert.Equal(played + 1, particles.playCount);
			// Experience far past the target makes OnXpUpdate flag the overhead UI for refresh.
			mike.experience = 100;
			Game<LogicTrainers>().OnXpUpdate(mike, 1);
			Assert.True(mike.needToUpdateOverheadUI);
		}

		[Fact]
		public void TrainerInfoShowsTheTrainerAndRenamesIt()
		{
			Hire();
			Run("click " + Trainer + "btnInfo");
			// The info window reports the best workstation, one client slot and the level of the
			// next slot.
			Assert.Equal("Bench", Text("_GUIRoot/windows/trainerInfo/bestWorkstation"));
			Assert.Equal("1", Text("_GUIRoot/windows/trainerInfo/maxClients"));
			Assert.Equal("Next client slot at level 2", Text("_GUIRoot/windows/trainerInfo/nextUnlockText"));
			// The typed text keeps its leading space, so the name becomes "Mike Jr" both in the
			// window and in LogicTrainers' list.
			Run("click _GUIRoot/windows/trainerInfo/rename", "type  Jr", "");
			Assert.Equal("Mike Jr", Text("_GUIRoot/windows/trainerInfo/name"));
			Assert.Equal("Mike Jr", Game<LogicTrainers>().trainers.First().name);
		}

		[Fact]
		public void SelectingATrainerShowsItsPanelAndClosingInfoPutsItBack()
		{
			Hire();
			// Clicking a visitor first and then Mike moves the selection to the trainer panel.
			Run("wait 20", "click Club/Visitor 1", "click Club/Mike");
			Assert.True(Shown(Trainer + "name"));
			Assert.Equal("Mike", Text(Trainer + "name"));
			Assert.Equal("Level 1", Text(Trainer + "level"));
			// At level 1 the target is 6 experience, slot 1 reads "Lvl 2", and slot 0 shows only
			// its empty and lvlUnlock children.
			Assert.Equal("0/6", Text(Trainer + "expTxt"));
			Assert.Equal("Lvl 2", Text(Trainer + "clients/TrainerClientSlot_1/lvlUnlock"));
			Assert.Equal(new[] { "empty", "lvlUnlock" }, Host.Find(Trainer + "clients/TrainerClientSlot_0").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
			// Closing the info window leaves the trainer panel showing the name and portrait.
			Run("click " + Trainer + "btnInfo", "click _GUIRoot/windows/trainerInfo/btnClose");
			Assert.Equal("Mike", Text(Trainer + "name"));
			Assert.True(Shown(Trainer + "portrait/Portrait"));
			Assign("Visitor 3");
			// 55 seconds of training with one client reach the full 6 of 6 experience.
			Run("click Club/Mike", "wait 55");
			Assert.Equal("6/6", Text(Trainer + "expTxt"));
		}

		[Fact]
		public void ClickingACharacterSelectsItUnlessAPopUpIsCurrent()
		{
			Run("wait 20");
			Assert.False(Shown("_GUIRoot/hud/personPanel"));
			Run("click Club/Visitor 3");
			Assert.True(Shown("Club/Visitor 3/SelectionCursor(Clone)"));
			Assert.Equal("Visitor 3", Text(Visitor + "name"));
			Assert.True(Shown("_GUIRoot/hud/exerciseSelector/exercises/exercise0"));

			// While the kick confirmation is open, clicking another visitor selects nothing and
			// hides the panel.
			Run("click " + Visitor + "btnKick", "click Club/Visitor 2");
			Assert.True(Shown("_GUIRoot/windows/confirmWnd"));
			Assert.NotEqual("Visitor 2", Text(Visitor + "name"));
			Assert.False(Shown("_GUIRoot/hud/personPanel"));
			Assert.False(Shown("Club/Visitor 2/SelectionCursor(Clone)"));
			// Opening storage with Visitor 3 selected removes its selection cursor.
			Run("key Escape", "click Club/Visitor 3", "click _GUIRoot/hud/storage");
			Assert.False(Shown("Club/Visitor 3/SelectionCursor(Clone)"));
			Run("key Escape");

			Hire();
			// Opening the trainer info does not hide the trainer panel's name.
			Run("click Club/Mike", "click " + Trainer + "btnInfo");
			Assert.True(Shown(Trainer + "name"));
			Run("key Escape");
		}

		[Fact]
		public void ExercisingVisitorShowsTheSkipPanelAndSkippingEndsTheExercise()
		{
			// The first selection is left and taken again after six seconds, so the panel shows
			// the running exercise with five seconds left and a free skip.
			Run("wait 20", "click Club/Visitor 3", "click _GUIRoot/hud/exerciseSelector/exercises/exercise0", "wait 6", "click Club/Visitor 1", "click Club/Visitor 3");
			Assert.Equal("Visitor 3", Text(Visitor + "name"));
			Assert.Equal("00:05", Text("_GUIRoot/hud/skipPanel/time"));
			Assert.Equal("0", Text("_GUIRoot/hud/skipPanel/btnSkip/price"));
			// Skipping ends the workout and hides the skip panel.
			Run("click _GUIRoot/hud/skipPanel/btnSkip");
			Assert.NotEqual(PersonState.Workout, Person("Visitor 3").state);
			Assert.False(Shown("_GUIRoot/hud/skipPanel"));
		}

		[Fact]
		public void KickAsksFirstAndClaimPaysTheReward()
		{
			// Kick asks first, and the visitor's state is left as it was until the confirm button
			// is pressed.
			Run("wait 20", "click Club/Visitor 2", "click " + Visitor + "btnKick");
			Assert.Equal("Send this visitor away?", Text("_GUIRoot/windows/confirmWnd/message"));
			Assert.NotEqual(PersonState.Leaving, Person("Visitor 2").state);
			Run("click _GUIRoot/windows/confirmWnd/btnConfirm");
			Assert.Equal(PersonState.Leaving, Person("Visitor 2").state);

			// Complete fills every objective, so claiming through the overhead icon pays 30, sends
			// the visitor away and drops its quest.
			Complete("Visitor 3");
			var quest = ((PersonVisitor)Person("Visitor 3")).visitorQuest;
			int money = core.profile.money;
			Run("click Club/Visitor 3");
			Assert.True(Shown(Visitor + "btnClaim"));
			Run("click Club/Visitor 3/OverheadIcon(Clone)");
			Assert.Equal(money + 30, core.profile.money);
			Assert.Equal(PersonState.Leaving, Person("Visitor 3").state);
			Assert.DoesNotContain(quest, core.quests.visitorQuests);
			// After 30 seconds of leaving, the kicked visitor is gone from the person list.
			Run("wait 30");
			Assert.DoesNotContain(core.persons.persons.Values, p => p.name == "Visitor 2");
		}

		[Fact]
		public void ClickingTheFloorMovesTheSelectedCharacterThere()
		{
			// "Club x z" clicks the floor: with nothing selected no move cursor appears, and point
			// 9 9 gives none even with a selection.
			Run("wait 20", "click Club 2 3");
			Assert.False(Shown("Club/MoveDestinationCursor(Clone)"));
			Run("click Club/Visitor 1", "click Club 9 9");
			Assert.False(Shown("Club/MoveDestinationCursor(Clone)"));
			Run("click Club 2 3");
			// The cursor lands at the clicked point, and after ten seconds the visitor stands
			// there.
			Assert.Equal(new Vector3(2, 0, 3), Host.Find("Club/MoveDestinationCursor(Clone)").transform.localPosition);
			Run("wait 10");
			Assert.Equal(new Vector3(2, 0, 3), Host.Find("Club/Visitor 1").transform.position);
		}

		[Fact]
		public void QuestListCountsRowsAndSelectsTheRowsVisitor()
		{
			Run("wait 1");
			// After one second no visitor has arrived, so the count reads 0 of 3 and row timers
			// are running.
			Assert.Equal("0/3", Text("_GUIRoot/hud/visitorQuests/count"));
			Run("click _GUIRoot/hud/visitorQuests");
			Assert.True(Shown("_GUIRoot/windows/visitorQuests/items/item1/timer"));
			Run("wait 20");
			Assert.False(Shown("_GUIRoot/windows/visitorQuests/items/item1/timer"));
			Assert.Equal("3/3", Text("_GUIRoot/windows/visitorQuests/visitorCount"));
			// Expanding the club adds a fourth row, and at level 3 the counter reads 3 of 4.
			core.rooms.Expand();
			Run("wait 1");
			Assert.True(Shown("_GUIRoot/windows/visitorQuests/items/item3/timer"));
			core.profile.level = 3;
			Run("key Escape", "click _GUIRoot/hud/visitorQuests");
			Assert.Equal("3/4", Text("_GUIRoot/hud/visitorQuests/count"));
			Assert.Equal("0/2", Text("_GUIRoot/windows/visitorQuests/items/item1/normal/objectives"));
			Assert.True(Shown("_GUIRoot/windows/visitorQuests/items/item4/nextVisitor"));
			// The equipment click is the one that raises Visitor 3's reward from 30 to 35 coins in
			// the visitor panel test. Selecting rows moves both the selection marker and the
			// character selection.
			Run("click Club/Equipment(Clone)", "click _GUIRoot/windows/visitorQuests/items/item0/btnSelect", "click _GUIRoot/windows/visitorQuests/items/item1/btnSelect");
			Assert.Equal("Visitor 2", Text(Visitor + "name"));
			Assert.True(Shown("_GUIRoot/windows/visitorQuests/items/item1/selected"));
			Assert.Equal("35 coins, 4 xp", Text("_GUIRoot/windows/visitorQuests/items/item1/normal/rewards"));
			Assert.False(Shown("_GUIRoot/windows/visitorQuests/items/item0/selected"));
			Assert.Equal("70 coins, 6 xp", Text("_GUIRoot/windows/visitorQuests/items/item0/normal/rewards"));
			// The next-visitor row's select button opens the style window.
			Run("click _GUIRoot/windows/visitorQuests/items/item4/btnSelect");
			Assert.True(Shown("_GUIRoot/windows/styleWindow"));
		}

		[Fact]
		public void VisitorPanelShowsNameTasksRewardAndButtons()
		{
			Run("wait 20", "click Club/Visitor 3");
			// Before any exercise, task1 shows 0 of 1 at tier 1, kick is offered and claim is not.
			Assert.Equal("0/1", Text(Visitor + "tasks/task1/content/count"));
			Assert.Equal("1", Text(Visitor + "tasks/task1/content/tier"));
			Assert.Equal("30 coins, 4 xp", Text(Visitor + "rewards"));
			Assert.True(Shown(Visitor + "btnKick"));
			Assert.False(Shown(Visitor + "btnClaim"));
			Run("click Club/Equipment(Clone)", "click Club/Visitor 1", "click Club/Visitor 3");
			Assert.Equal("35 coins, 4 xp", Text(Visitor + "rewards"));
			// Fourteen seconds of exercise0 finish task0 at 2 of 2, and the exercise selector
			// stays shown.
			Run("click _GUIRoot/hud/exerciseSelector/exercises/exercise0", "wait 14");
			Assert.Equal("2/2", Text(Visitor + "tasks/task0/content/count"));
			Assert.True(Shown("_GUIRoot/hud/exerciseSelector/exercises/exercise0"));
		}

		[Fact]
		public void StorageWindowListsItemsAndDeletesOneUnitAClick()
		{
			// The storage click is ignored while the hire message is open, and it works once the
			// message is closed.
			Run("click _GUIRoot/hud/btnTrainers", "click " + Trainers + "item0/hire/btnHire", "click _GUIRoot/hud/storage");
			Assert.False(Shown("_GUIRoot/windows/storage"));
			Run("click _GUIRoot/tutorial/modalMsgView/btnClose", "click StorageIcon");
			// Capacity counts units, not rows: item0 holds 3 and item1 holds 1, giving 4.
			Assert.Equal("4/20", Text("_GUIRoot/windows/storage/capacity"));
			Assert.Equal("x3", Text("_GUIRoot/windows/storage/items/item0/count"));
			// In delete mode one click removes one unit, so item1's only unit takes its row and
			// the total drops to 3. The HUD label is checked after two seconds.
			Run("click _GUIRoot/windows/storage/delete", "click _GUIRoot/windows/storage/items/item1/delete");
			Assert.False(Shown("_GUIRoot/windows/storage/items/item1"));
			Assert.Equal("3/20", Text("_GUIRoot/windows/storage/capacity"));
			Run("wait 2");
			Assert.Equal("3/20", Text("_GUIRoot/hud/storage/items"));
			Run("click _GUIRoot/windows/storage/upgrade");
			// The upgrade confirmation names the old and new capacity, and afterwards the upgrade
			// button is hidden.
			Assert.Equal("Storage grew from 20 to 40", Text("_GUIRoot/windows/confirmWnd/message"));
			Assert.Equal("OK", Text("_GUIRoot/windows/confirmWnd/btnConfirm/caption"));
			Run("click _GUIRoot/windows/confirmWnd/btnConfirm");
			Assert.Equal("3/40", Text("_GUIRoot/windows/storage/capacity"));
			Assert.False(Shown("_GUIRoot/windows/storage/upgrade"));
			// Adding a resource and a sportsman while the window is open refreshes its rows.
			core.storage.AddResource(2, 1);
			core.sportsmen.Debug_CreateSportsman();
			Assert.Equal("x1", Text("_GUIRoot/windows/storage/items/item1/count"));
			Assert.True(Shown("_GUIRoot/windows/storage/items/item1"));
			// The open window's person handlers are static: closing it takes them off.
			Run("key Escape");
		}

		[Fact]
		public void TooltipShowsTheHintAfterItsDelayAndRetargets()
		{
			// The tooltip starts hidden, and its delay is shortened to 0.3 seconds.
			var tooltip = Host.Find("_GUIRoot/tooltip");
			Assert.False(tooltip.activeSelf);
			tooltip.GetComponent<TooltipView>().delay = 0.3f;
			// Title and description fill at once, but alpha stays 0 at 0.1 seconds and reaches 1
			// once the delay has passed.
			Run("click _GUIRoot/hud/storage", "click _GUIRoot/windows/storage/items/item0/icon");
			Assert.Equal("Protein", Text("_GUIRoot/tooltip/titleText"));
			Assert.Equal("Builds muscle", Text("_GUIRoot/tooltip/descriptionText"));
			Run("wait 0.1");
			Assert.Equal(0f, tooltip.GetComponent<CanvasGroup>().alpha);
			Run("wait 0.2");
			Assert.Equal(1f, tooltip.GetComponent<CanvasGroup>().alpha);
			// Retargeting while the tooltip is shown swaps the text with no new fade-in.
			Run("click _GUIRoot/windows/storage/items/item1/icon");
			Assert.Equal("Banana", Text("_GUIRoot/tooltip/titleText"));
			Assert.Equal(1f, tooltip.GetComponent<CanvasGroup>().alpha);
			Run("key Escape");
		}

		[Fact]
		public void StyleWindowShowsTheStyleAndItsButtonsHideIt()
		{
			// Opening the style window clears the visitor's selection cursor.
			Run("wait 20", "click Club/Visitor 1", "click _GUIRoot/hud/btnStyle");
			Assert.False(Shown("Club/Visitor 1/SelectionCursor(Clone)"));
			Assert.Equal("2", Text("_GUIRoot/windows/styleWindow/styleLevel"));
			Assert.Equal("9/20", Text("_GUIRoot/windows/styleWindow/stylePoints"));
			Assert.Equal("2", Text("_GUIRoot/windows/styleWindow/decorCount"));
			// Buy decor swaps to the ultimate shop. The hidden style window's labels can still be
			// read because Text does not check visibility.
			Run("click _GUIRoot/windows/styleWindow/btnBuyDecor");
			Assert.False(Shown("_GUIRoot/windows/styleWindow"));
			Assert.True(Shown("_GUIRoot/windows/shopUltimate"));
			Assert.Equal("64", Text("_GUIRoot/windows/styleWindow/clubSize"));
			Assert.Equal("2", Text("_GUIRoot/windows/styleWindow/clubSizePoints"));
			// Expanding closes the window, and reopening it shows club size 100, 12 size points
			// and style level 3.
			Run("click _GUIRoot/hud/btnStyle", "click _GUIRoot/windows/styleWindow/btnExpand");
			Assert.False(Shown("_GUIRoot/windows/styleWindow"));
			Run("click _GUIRoot/hud/btnStyle");
			Assert.Equal("100", Text("_GUIRoot/windows/styleWindow/clubSize"));
			Assert.Equal("12", Text("_GUIRoot/windows/styleWindow/clubSizePoints"));
			Assert.Equal("3", Text("_GUIRoot/windows/styleWindow/styleLevel"));
			// After the club grows, floor point 9 9 accepts a move, which it refused before.
			Run("key Escape", "click Club/Visitor 1", "click Club 9 9");
			Assert.True(Shown("Club/MoveDestinationCursor(Clone)"));
		}
	}
}

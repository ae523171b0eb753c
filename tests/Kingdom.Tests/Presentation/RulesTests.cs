/*
 * Presentation rules checked through the scene: overhead-icon states per person state and quest
 * stage, the idle trainer's hint, when the ready-to-skip timer shows, skip prices by interrupt
 * type, the visitor panel's trainer flags and sportsman promotion when there is no room. Icons are
 * read as the text the "show" command prints.
 */
using Data;
using Data.Person;
using Data.Quests;
using Logic.Persons;
using Logic.Persons.Facade;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Kingdom.Tests.Presentation
{
	/// <summary>
	/// The rules the presentation jobs rest on, through the scene.
	/// </summary>
	public class RulesTests : SceneFixture
	{
		/// <summary>
		/// Icon returns what "show" prints for a Club path, and assertions look for its state token
		/// and fields.
		/// </summary>
		string Icon(string character) { return Run("show Club/" + character); }

		/// <summary>
		/// Select goes through LogicCharacterManager instead of a click, then waits 0.1 seconds so
		/// the panel can follow.
		/// </summary>
		void Select(string name) { Game<LogicCharacterManager>().SelectCharacterRequest(Person(name).id); Run("wait 0.1"); }

		[Fact]
		public void OverheadIconFollowsTheStateAndQuestStage()
		{
			Run("wait 20");
			// An unselected visitor shows state_2. Selection gives state_5 with level and exercise
			// for Visitor 1, and state_6 with stat for Visitor 3.
			Assert.Contains("state <state_2>", Icon("Visitor 1/OverheadIcon(Clone)"));
			Run("click Club/Visitor 1");
			Assert.Contains("state <state_5>\n  level: 2\n  action <exercise_3>", Icon("Visitor 1/OverheadIcon(Clone)"));
			Run("click Club/Visitor 3");
			Assert.Contains("state <state_6>\n  stat: 2", Icon("Visitor 3/OverheadIcon(Clone)"));

			// A completed quest shows state_4. With its reward switched to BecameSportsmen, the
			// icon is checked after clicking away and back, and it shows state_3.
			Complete("Visitor 2");
			Run("click Club/Visitor 2");
			Assert.Contains("state <state_4>", Icon("Visitor 2/OverheadIcon(Clone)"));
			((PersonVisitor)Person("Visitor 2")).visitorQuest.reward.rewardType = QuestRewardType.BecameSportsmen;
			Run("click Club/Visitor 3", "click Club/Visitor 2");
			Assert.Contains("state <state_3>", Icon("Visitor 2/OverheadIcon(Clone)"));

			// Starting an exercise puts a fading icon over the visitor: state_1 for Visitor 3,
			// state_0 for Visitor 1.
			Run("click Club/Visitor 3", "click _GUIRoot/hud/exerciseSelector/exercises/exercise0");
			Assert.Contains("state <state_1>", Icon("Visitor 3/FadingIcon(Clone)"));
			Run("click Club/Visitor 1", "click _GUIRoot/hud/exerciseSelector/exercises/exercise0");
			Assert.Contains("state <state_0>", Icon("Visitor 1/FadingIcon(Clone)"));
		}

		[Fact]
		public void IdleTrainerIsBoredAndItsIconShowsTheHint()
		{
			// After five idle seconds the trainer shows state_12, and clicking it shows the
			// localized hint. The state is still there three seconds later.
			Hire();
			Run("wait 5");
			Assert.Contains("state <state_12>", Icon("Mike/OverheadIcon(Clone)"));
			Run("click Club/Mike/OverheadIcon(Clone)");
			Assert.Contains("hint: " + Loc.Get("TrainerCannotTrainOrSupportHint"), Icon("Mike/FadingIcon(Clone)"));
			Run("wait 3");
			Assert.Contains("state <state_12>", Icon("Mike/OverheadIcon(Clone)"));
		}

		[Fact]
		public void ReadyToSkipTimerShowsAboveLevelOneForClubCharactersOnly()
		{
			// At level 1 an exercising visitor shows no state_13 timer.
			core.profile.level = 1;
			Run("wait 20", "click Club/Visitor 3", "click _GUIRoot/hud/exerciseSelector/exercises/exercise0", "wait 8");
			Assert.DoesNotContain("state_13", Icon("Visitor 3"));

			core.profile.level = 2;
			Run("wait 10", "click Club/Visitor 1", "click _GUIRoot/hud/exerciseSelector/exercises/exercise0");
			// At level 2, a visitor moved to the "street" room is still in Workout but gets no
			// timer, while a club visitor does.
			Person("Visitor 1").roomName = "street";
			Run("wait 8");
			Assert.Equal(PersonState.Workout, Person("Visitor 1").state);
			Assert.DoesNotContain("state_13", Icon("Visitor 1"));
			Run("wait 10", "click Club/Visitor 3", "click _GUIRoot/hud/exerciseSelector/exercises/exercise0", "wait 8");
			Assert.Contains("state <state_13>", Icon("Visitor 3/FadingIcon(Clone)"));
		}

		[Fact]
		public void SkipPriceFollowsTheInterruptTypeAndIsFreeInATutorial()
		{
			// The exercise table entry is shared data that the test changes, so the finally block
			// restores its interrupt type for later tests.
			var exercise = DataTables.instance.GetExercise(2);
			var type = exercise.interruptType;
			try
			{
				Run("wait 20", "click Club/Visitor 3", "click _GUIRoot/hud/exerciseSelector/exercises/exercise1", "wait 5");
				// Each pair gives an interrupt type and the expected price, where null means the
				// skip button is hidden. Selecting another visitor first forces the panel to
				// rebuild.
				foreach (var price in new[] { (Exercise.InterruptType.ForBucksNoFree, "1"), (Exercise.InterruptType.ForBucks, "1"), (Exercise.InterruptType.ForFree, "0"), (Exercise.InterruptType.Uninterruptable, null) })
				{
					exercise.interruptType = price.Item1;
					Run("click Club/Visitor 1");
					Select("Visitor 3");
					Assert.Equal(price.Item2 != null, Shown("_GUIRoot/hud/skipPanel/btnSkip"));
					if (price.Item2 != null)
						Assert.Equal(price.Item2, Text("_GUIRoot/hud/skipPanel/btnSkip/price"));
				}
				exercise.interruptType = Exercise.InterruptType.ForBucksNoFree;
				// The hire message is left open here, and while it is up even ForBucksNoFree reads
				// 0.
				Run("click _GUIRoot/hud/btnTrainers", "click " + Trainers + "item0/hire/btnHire");
				Select("Visitor 3");
				Assert.Equal("0", Text("_GUIRoot/hud/skipPanel/btnSkip/price"));
			}
			finally
			{
				exercise.interruptType = type;
			}
		}

		[Fact]
		public void VisitorPanelFlagsTheTrainerOnOffer()
		{
			// With no trainer hired, the panel flags the missing trainer and hides the assign
			// button.
			Run("wait 20", "click Club/Visitor 3");
			Assert.True(Shown(Visitor + "trainerNotAvailable"));
			Assert.False(Shown(Visitor + "btnAssignTrainer"));
			Hire();
			Run("click Club/Visitor 1");
			// Once a trainer exists, a visitor whose task it can't train shows noTrainerWithSkill.
			Assert.True(Shown(Visitor + "noTrainerWithSkill"));
			Assert.False(Shown(Visitor + "btnAssignTrainer") || Shown(Visitor + "trainerNotAvailable"));
			// The trainer panel's background is painted red to show that the visitor panel copies
			// it once the visitor works with that trainer.
			Host.Find("_GUIRoot").GetComponent<global::View.UI.GUIRoot>().hud.personPanel.trainer.genericView.GetComponent<Image>("bg").color = Color.red;
			Assign("Visitor 3");
			Assert.True(Shown(Visitor + "workingWithTrainer"));
			Assert.Equal(Color.red, Host.Find(Visitor + "bg").GetComponent<Image>().color);
			Assert.False(Shown(Visitor + "btnAssignTrainer") || Shown(Visitor + "btnKick") || Shown(Visitor + "noTrainerWithSkill"));
		}

		[Fact]
		public void BecameSportsmanWithNoRoomOffersExpandingOrKicking()
		{
			// Two debug sportsmen fill the room before Visitor 4 is promoted.
			Run("click _GUIRoot/dbgView/btnAddSportsman", "click _GUIRoot/dbgView/btnAddSportsman", "wait 20");
			Complete("Visitor 4");
			((PersonVisitor)Person("Visitor 4")).visitorQuest.reward.rewardType = QuestRewardType.BecameSportsmen;
			Run("click Club/Visitor 4", "click Club/Visitor 4/OverheadIcon(Clone)");
			// Claiming without room offers Expand or Kick, and Kick leads on to the usual kick
			// confirmation.
			Assert.Equal("Expand", Text("_GUIRoot/windows/confirmWnd/btnConfirm/caption"));
			Assert.Equal("Kick", Text("_GUIRoot/windows/confirmWnd/btnCancel/caption"));
			Run("click _GUIRoot/windows/confirmWnd/btnCancel");
			Assert.Equal("Send this visitor away?", Text("_GUIRoot/windows/confirmWnd/message"));
			// Expand opens the style window, and after expanding, the same claim turns the visitor
			// into a PersonSportsman.
			Run("key Escape", "click Club/Visitor 4/OverheadIcon(Clone)", "click _GUIRoot/windows/confirmWnd/btnConfirm");
			Assert.True(Shown("_GUIRoot/windows/styleWindow"));
			Run("click _GUIRoot/windows/styleWindow/btnExpand", "click Club/Visitor 4/OverheadIcon(Clone)");
			Assert.IsType<PersonSportsman>(Person("Visitor 4"));
		}
	}
}

/*
 * Runs the game's logic facades headlessly on one GameObject and checks their rules. These cover
 * hiring, trainer slots and level-ups, player exercises and skips, the visitor quest list, reward
 * estimates, statistics filtering, debug sportsmen and the club's room and style numbers. Most
 * tests advance the simulation with RunUntil in one-second frames while counting static or facade
 * events. Dispose fails a test if any script callback threw, because the host records such
 * exceptions instead of letting them surface.
 */
using System;
using System.Linq;
using Data;
using Data.Person;
using Data.Room;
using Logic.Core;
using Logic.Persons;
using Logic.Persons.Events;
using Logic.Persons.Facade;
using Logic.PlayerProfile.Facade;
using Logic.Quests.Base;
using Logic.Quests.Style;
using Logic.Quests.Visitor;
using Logic.Rooms.Facade;
using Logic.Trainers;
using Logic.Trainers.Facade;
using UnityEngine;
using Xunit;

namespace Kingdom.Tests.Logic
{
	public class LogicTests : IDisposable
	{
		private readonly GameObject game;
		private readonly GameCore core;
		private readonly LogicTrainers trainers;
		private readonly LogicCharacterManager characters;
		private readonly VisitorQuestsManager visitorQuests;

		// The logic facades as the scene holds them, with no presenter bound.
		public LogicTests()
		{
			// Reset clears whatever an earlier test left. Seeding Random with 7 makes the
			// generated visitors and quests repeat from run to run.
			UnityHost.Reset();
			UnityEngine.Random.InitState(7);
			game = new GameObject("game");
			core = game.AddComponent<GameCoreComponent>().core;
			trainers = game.AddComponent<LogicTrainers>();
			game.AddComponent<LogicRoomManagerDemo>();
			game.AddComponent<StyleWindowLogic>();
			game.AddComponent<LogicPlayerProfile>();
			characters = game.AddComponent<LogicCharacterManager>();
			visitorQuests = game.AddComponent<VisitorQuestsManager>();
		}

		public void Dispose()
		{
			Assert.Empty(UnityHost.exceptions);
			UnityHost.Reset();
		}

		/// <summary>
		/// done is checked before each one-second frame, so no frame runs if it already holds.
		/// After maxFrames the final assert fails instead of looping forever.
		/// </summary>
		private void RunUntil(Func<bool> done, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames && !done(); i++)
				UnityHost.RunFrame(1f);
			Assert.True(done());
		}

		private PersonVisitor ArrivedVisitor()
		{
			RunUntil(() => core.persons.persons.Values.OfType<PersonVisitor>().Any(v => v.state == PersonState.Idle));
			return core.persons.persons.Values.OfType<PersonVisitor>().First(v => v.state == PersonState.Idle);
		}

		// A level 1 trainer trains only tier 1 exercises.
		private PersonVisitor Trainable(PersonVisitor visitor)
		{
			// Changes the visitor's objectives in place; objectives without an exercise are left
			// as they are.
			foreach (var o in visitor.visitorQuest.objectives)
				if (o.exercise != null && o.exercise.tier > 1)
					o.data.exercise = DataTables.instance.GetExercise(1);
			return visitor;
		}

		private PersonTrainer Hire()
		{
			// A true result alone does not prove a hire (see HireStopsWhenTheCostCantBePaid). Last
			// returns the newest trainer and throws if the list is empty.
			Assert.True(trainers.HireTrainer());
			return trainers.trainers.Last();
		}

		[Fact]
		public void HireStopsWhenTheCostCantBePaid()
		{
			core.profile.money = 50;
			Assert.True(trainers.HireTrainer());
			Assert.Empty(trainers.trainers);
			Assert.Equal(50, core.profile.money);
		}

		[Fact]
		public void HireCostFallsBackAndNextLevelHireEnds()
		{
			// Before any hire the next level hire is 4. At level 10 with 10000 money the third
			// hire is named Trainer 2, then the cost is 100 at level 0 and nextLevelHire is -1.
			Assert.Equal(4, trainers.nextLevelHire);
			core.profile.level = 10;
			core.profile.money = 10000;
			Hire(); Hire(); Hire();
			Assert.Equal("Trainer 2", trainers.trainers.Last().name);
			var cost = trainers.hireCost;
			Assert.Equal(100, cost.value);
			Assert.Equal(0, cost.level);
			Assert.Equal(-1, trainers.nextLevelHire);
		}

		[Fact]
		public void AssignFailuresChangeNothing()
		{
			var trainer = Hire();
			Assert.Null(trainers.AssignVisitorToTrainer(0));

			var first = Trainable(ArrivedVisitor());
			characters.SelectCharacterRequest(first.id);
			trainers.RememberSelectedVisitor();
			// Index 5 fails with one trainer hired: the call gives null and goingToAssign stays
			// true, so the retry with 0 uses the same remembered visitor.
			Assert.Null(trainers.AssignVisitorToTrainer(5));
			Assert.True(trainers.goingToAssign);
			Assert.NotNull(trainers.AssignVisitorToTrainer(0));

			// GetType() == typeof(PersonVisitor) matches only that exact type, whereas OfType in
			// ArrivedVisitor also matches derived types.
			RunUntil(() => core.persons.persons.Values.Count(p => p.GetType() == typeof(PersonVisitor) && p.state == PersonState.Idle) > 0);
			var second = core.persons.persons.Values.First(p => p.GetType() == typeof(PersonVisitor) && p.state == PersonState.Idle);
			characters.SelectCharacterRequest(second.id);
			trainers.RememberSelectedVisitor();
			// With its only unlocked slot taken, assigning again fails. The call gives null,
			// goingToAssign stays set, and the second visitor does not become a
			// PersonTrainerClient.
			Assert.False(trainer.canAssign);
			Assert.Null(trainers.AssignVisitorToTrainer(0));
			Assert.True(trainers.goingToAssign);
			Assert.IsNotType<PersonTrainerClient>(core.persons.persons[second.id]);
		}

		[Fact]
		public void ClientSlotsAreLockedEmptyInProgressAndDone()
		{
			var trainer = Hire();
			Assert.Equal(new[] { TrainerClientType.Empty, TrainerClientType.Locked, TrainerClientType.Locked }, trainer.clients.Select(c => c.state));
			Assert.Equal(new[] { 1, 2, 4 }, trainer.clients.Select(c => c.lvlUnlock));

			var visitor = Trainable(ArrivedVisitor());
			characters.SelectCharacterRequest(visitor.id);
			trainers.RememberSelectedVisitor();
			var client = trainers.AssignVisitorToTrainer(0);
			Assert.Equal(TrainerClientType.InProgress, trainer.clients[0].state);

			// Trainer XP is checked on the trainer itself: LogicTrainers.OnXpUpdate needs a bound presenter.
			UnityEngine.Object.Destroy(trainers);
			int xpEvents = 0;
			Action<Person, int> onXp = (p, xp) => xpEvents++;
			CharacterExperienceUpdatedEvent.Event += onXp;
			// The handler is removed in finally because the event is static and would otherwise
			// keep counting in later tests.
			try
			{
				RunUntil(() => client.visitorQuest.completed && client.state == PersonState.Idle);
			}
			finally
			{
				CharacterExperienceUpdatedEvent.Event -= onXp;
			}
			Assert.True(xpEvents > 0);
			Assert.True(trainer.experience > 0);
			Assert.Equal(TrainerClientType.Done, trainer.clients[0].state);

			int levelUps = 0;
			characters.CharacterLevelUpEvent += (id, level) => levelUps++;
			// Experience 5 is too little for level 2, so LevelUp fires nothing. At 6 one level-up
			// event fires, level becomes 2, and slot 1, which unlocks at level 2, turns Empty.
			trainer.experience = 5;
			trainer.LevelUp();
			Assert.Equal(0, levelUps);
			trainer.experience = 6;
			trainer.LevelUp();
			Assert.Equal(1, levelUps);
			Assert.Equal(2, trainer.level);
			Assert.Equal(TrainerClientType.Empty, trainer.clients[1].state);
		}

		[Fact]
		public void PlayerExerciseRunsItsTimeAndIsRecorded()
		{
			var visitor = ArrivedVisitor();
			int recorded = 0;
			core.statistics.OnStatisticsUpdated_EndExercise += (e, x) => recorded++;
			int refused = 0, scheduled = 0;
			characters.CharacterRefusedExerciseEvent += (id, eq, ex) => refused++;
			characters.CharacterSchedulePendingExerciseEvent += (id, eq, ex, init, d) => scheduled++;

			// Exercise 3 first goes to WorkoutPending with one scheduled event. Once in Workout it
			// lasts 10, and the end is recorded only at ExerciseComplete.
			Assert.True(characters.ExerciseRequest(visitor.id, 3));
			Assert.Equal(PersonState.WorkoutPending, visitor.state);
			Assert.Equal(1, scheduled);
			RunUntil(() => visitor.state == PersonState.Workout);
			Assert.Equal(10, visitor.exerciseTotalTime);
			Assert.Equal(0, recorded);
			RunUntil(() => visitor.state == PersonState.ExerciseComplete);
			Assert.Equal(1, recorded);

			// Both exercises of the treadmill: while one runs, the other finds no free equipment.
			RunUntil(() => visitor.state == PersonState.Idle);
			characters.ExerciseRequest(visitor.id, 4);
			var other = core.persons.CreateVisitor(null);
			RunUntil(() => other.state == PersonState.Idle);
			Assert.False(characters.ExerciseRequest(other.id, 3));
			Assert.Equal(1, refused);
		}

		[Fact]
		public void SkippingChargesTheInterruptTypesPrice()
		{
			var visitor = ArrivedVisitor();
			characters.ExerciseRequest(visitor.id, 4);
			RunUntil(() => visitor.state == PersonState.Workout);
			// Exercise 4 cannot be skipped, so the visitor stays in Workout. Exercise 2 skips
			// straight to ExerciseComplete for exactly 1 money.
			characters.SkipExerciseRequest(visitor.id);
			Assert.Equal(PersonState.Workout, visitor.state);

			RunUntil(() => visitor.state == PersonState.Idle);
			characters.ExerciseRequest(visitor.id, 2);
			RunUntil(() => visitor.state == PersonState.Workout);
			int money = core.profile.money;
			characters.SkipExerciseRequest(visitor.id);
			Assert.Equal(PersonState.ExerciseComplete, visitor.state);
			Assert.Equal(money - 1, core.profile.money);
		}

		[Fact]
		public void QuestListFillsToCapacityWithTimersThatCanBeSkipped()
		{
			// One short frame starts every component and fills the quest list to the club's style
			// capacity. None is an actual quest yet, and the first has a positive refresh time.
			UnityHost.RunFrame(0.1f);
			var room = game.GetComponent<LogicRoomManagerDemo>();
			int capacity = room.roomCapacity.GetStyleCapacity(room.GetRoomNameOfType(RoomType.Club));
			Assert.Equal(capacity, visitorQuests.quests.Count);
			Assert.Equal(0, visitorQuests.ActualQuestsCount());

			var quest = visitorQuests.quests[0];
			Assert.True(quest.refreshTime.TotalSeconds > 0);
			int price = quest.PriceToSkip().value;
			int money = core.profile.money;
			// Skipping clears the timer and charges PriceToSkip. The quest then becomes actual, is
			// found by its visitor id, has 1 to 3 objectives and is at stage New.
			quest.OnTrySkipQuest();
			Assert.Null(quest.timer);
			Assert.Equal(money - price, core.profile.money);
			Assert.Equal(1, visitorQuests.ActualQuestsCount());
			Assert.Same(quest, visitorQuests.GetVisitorQuest(quest.visitorId));
			Assert.InRange(quest.objectivesCount, 1, 3);
			Assert.Equal(QuestStage.New, characters.GetQuestStage(quest.visitorId));
		}

		[Fact]
		public void EstimatedRewardAddsTheBonusOfEquipmentServingTheQuest()
		{
			var quest = ArrivedVisitor().visitorQuest;
			// Picks equipment with an exercise that serves an objective. It matches by id when the
			// objective names an exercise, otherwise when that exercise raises the objective's
			// stat. The equipment's bonus is then expected on top of the base money.
			var serving = core.rooms.equipment.First(e => e.estateType.exercises.Any(id =>
				quest.objectives.Any(o => o.exercise != null ? o.exercise.id == id : o.data.StatOf(DataTables.instance.GetExercise(id)) > 0)));
			Assert.Equal(quest.reward.money, new QuestEstimatedRewards(quest.reward).money);
			Assert.Equal(quest.reward.money + serving.estateType.bonus, quest.CalculateEstimatedRewards(serving).money);
		}

		[Fact]
		public void StatisticsRecordVisitorsOnlyAndNotTrainerLedOfflineEnds()
		{
			var equipment = core.rooms.equipment[0];
			var exercise = DataTables.instance.GetExercise(1);
			int ends = 0, stats = 0;
			core.statistics.OnStatisticsUpdated_EndExercise += (e, x) => ends++;
			core.statistics.OnStatisticsUpdated_StatsUp += (t, v) => stats++;

			// A player-led visitor exercise counts one end and two stat updates. Trainer-led ends
			// in offline, initiator 99 and a PersonSportsman are ignored, while a trainer-led
			// exercise that only starts offline counts.
			CharacterFinishingExerciseEvent.Send(new PersonVisitor(), equipment, exercise, ExerciseInitiator.Player, 0);
			Assert.Equal(1, ends);
			Assert.Equal(2, stats);
			CharacterFinishingExerciseEvent.Send(new PersonVisitor(), equipment, exercise, ExerciseInitiator.Trainer, ExerciseFlags.EndsInOffline);
			CharacterFinishingExerciseEvent.Send(new PersonVisitor(), equipment, exercise, (ExerciseInitiator)99, 0);
			CharacterFinishingExerciseEvent.Send(new PersonSportsman(), equipment, exercise, ExerciseInitiator.Player, 0);
			Assert.Equal(1, ends);
			CharacterFinishingExerciseEvent.Send(new PersonVisitor(), equipment, exercise, ExerciseInitiator.Trainer, ExerciseFlags.StartsInOffline);
			Assert.Equal(2, ends);
		}

		[Fact]
		public void DebugButtonAddsASportsman()
		{
			int births = 0;
			Action<Person, bool, CharacterDestination> onBirth = (p, restored, d) => births += p is PersonSportsman ? 1 : 0;
			CharacterBirthEvent.Event += onBirth;
			try
			{
				characters.sportsmen.Debug_CreateSportsman();
			}
			finally
			{
				CharacterBirthEvent.Event -= onBirth;
			}
			Assert.Equal(1, births);
			// After one debug sportsman there is room for more; after a second, CanAdd turns
			// false.
			Assert.True(characters.sportsmen.CanAdd());
			characters.sportsmen.Debug_CreateSportsman();
			Assert.False(characters.sportsmen.CanAdd());
		}

		[Fact]
		public void RoomManagerListsTheClubAndItsStyle()
		{
			var room = game.GetComponent<LogicRoomManagerDemo>();
			var style = game.GetComponent<StyleWindowLogic>();
			string club = room.GetRoomNameOfType(RoomType.Club);
			// The club holds equipment 1 and 2 and has 9 normal and 11 total style points. 11
			// points is style level 2, the capacity is 3, the next visitor needs level 3, and 20
			// points gives -1.
			Assert.Equal(new[] { 1, 2 }, room.GetEquipment(RoomType.Club).Select(e => e.id));
			var capacity = room.roomCapacity;
			Assert.Equal(9, capacity.GetNormalStylePoints(club));
			Assert.Equal(11, capacity.GetTotalStylePoints(club));
			Assert.Equal(2, capacity.GetStyleLevel(11));
			Assert.Equal(3, capacity.GetStyleCapacity(club));
			Assert.Equal(3, capacity.GetStyleLevelForNextVisitor(11, club));
			Assert.Equal(-1, capacity.GetStyleLevelForNextVisitor(20, club));
			Assert.Equal(64, style.GetClubSize());
			Assert.Equal(4, style.GetDecorsStyle());
			// Moving an arrived visitor to cell (3, 3) succeeds; moving the first person in
			// persons to (8, 0) fails.
			Assert.True(characters.MoveCharacterRequest(ArrivedVisitor().id, new RoomCoordinates(3, 3)) );
			Assert.False(characters.MoveCharacterRequest(core.persons.persons.Keys.First(), new RoomCoordinates(8, 0)));
		}
	}
}

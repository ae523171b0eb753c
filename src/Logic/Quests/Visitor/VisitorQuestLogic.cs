/*
 * Builds and tracks one visitor's quest. Generate draws random objectives and a reward from the
 * available exercises, and OnExercise and OnStat feed progress into those objectives. The
 * read-only properties derive stage, progress, trainer level and remaining wait from that state.
 * Timer skips go through the manager passed in, and a cleared timer marks the visitor as arrived.
 */
using System;
using System.Linq;
using Core;
using Data;
using Data.Estate.Info;
using Data.Quests;
using Data.Quests.Visitor;
using Logic.Quests.Base;
using Random = UnityEngine.Random;

namespace Logic.Quests.Visitor
{
	/// <summary>
	/// One slot of the visitor list: while timer is set it waits for its visitor, then it holds
	/// the visitor's objectives and reward.
	/// </summary>
	public class VisitorQuestLogic
	{
		private readonly QuestsManager manager;
		/// <summary>
		/// Start moves this from New to InProgress once. Completed is never stored here; stage
		/// derives it.
		/// </summary>
		private QuestStage stageValue = QuestStage.New;

		public int visitorId { get; internal set; } = Data.Person.PersonData.InvalidId;
		public string visitorName { get; internal set; }
		public DateTime? timer { get; internal set; }
		public VisitorQuestObjectiveLogic[] objectives { get; private set; } = new VisitorQuestObjectiveLogic[0];
		public QuestReward reward { get; private set; } = new QuestReward();
		public int bonus { get; internal set; }
		internal bool closed;

		public VisitorQuestLogic(QuestsManager manager, DateTime arrival)
		{
			this.manager = manager;
			timer = arrival;
		}

		/// <summary>
		/// False while there are no objectives, so an ungenerated quest never counts as completed.
		/// </summary>
		public bool completed { get { return objectives.Length > 0 && objectives.All(o => o.completed); } }
		public QuestStage stage { get { return completed ? QuestStage.Completed : stageValue; } }
		/// <summary>
		/// Highest tier among exercise objectives, and at least 1: tiers 2 and 3 give 3, and a
		/// stats-only quest gives 1.
		/// </summary>
		public int trainerLevel { get { return Math.Max(1, objectives.Where(o => o.exercise != null).Select(o => o.exercise.tier).DefaultIfEmpty(1).Max()); } }
		/// <summary>
		/// Zero once the arrival time has passed or when no timer is set.
		/// </summary>
		public TimeSpan refreshTime { get { return timer.HasValue && timer.Value > GameTime.now ? timer.Value - GameTime.now : TimeSpan.Zero; } }
		public int objectivesCount { get { return objectives.Length; } }
		public int objectivesCompleted { get { return objectives.Count(o => o.completed); } }
		public int iterationsGoal { get { return objectives.Sum(o => o.data.iterationsGoal); } }
		public int iterationsDone { get { return objectives.Sum(o => o.data.iterationsDone); } }
		/// <summary>
		/// Data of the first unfinished objective in order, or null when all are done.
		/// </summary>
		public VisitorQuestObjectiveData currentObjective { get { return objectives.Where(o => !o.completed).Select(o => o.data).FirstOrDefault(); } }

		internal void Start()
		{
			if (stageValue == QuestStage.New)
				stageValue = QuestStage.InProgress;
		}

		/// <summary>
		/// 1..3 objectives on what the club's equipment offers: an exercise done 1..2 times, or
		/// 2..5 points of a stat.
		/// </summary>
		internal void Generate(Exercise[] available)
		{
			// Only stat types that some available exercise raises can be drawn for a stats
			// objective. Available must be non-empty, and so must this list whenever a stats
			// objective is drawn.
			var statTypes = ((ExersiseType[])Enum.GetValues(typeof(ExersiseType)))
				.Where(t => available.Any(e => new VisitorQuestObjectiveData { exerciseType = t }.StatOf(e) > 0)).ToArray();
			// Random.Range with ints excludes its upper bound, which gives 1..3 objectives, each
			// with an even chance of being an exercise or a stats objective.
			objectives = Enumerable.Range(0, Random.Range(1, 4)).Select(i =>
			{
				var d = Random.value < 0.5f
					? new VisitorQuestObjectiveData { type = VisitorQuestType.Exercise, exercise = available[Random.Range(0, available.Length)], iterationsGoal = Random.Range(1, 3) }
					: new VisitorQuestObjectiveData { type = VisitorQuestType.Stats, exerciseType = statTypes[Random.Range(0, statTypes.Length)], iterationsGoal = Random.Range(2, 6) };
				return new VisitorQuestObjectiveLogic(d);
			}).ToArray();

			// Built after objectives because money reads their summed goals: goals 2 and 4 give 60
			// coins, and two objectives give 4 experience.
			reward = new QuestReward
			{
				rewardType = Random.value < DataTables.instance.club.sportsmanChance ? QuestRewardType.BecameSportsmen : QuestRewardType.Coins,
				money = 10 * iterationsGoal,
				experience = 2 * objectives.Length
			};
		}

		internal void OnExercise(Exercise exercise)
		{
			// Every matching objective gains one, capped at its goal by Add.
			foreach (var o in objectives)
				if (o.data.type == VisitorQuestType.Exercise && o.exercise.id == exercise.id)
					o.Add(1);
		}

		internal void OnStat(ExersiseType type, int value)
		{
			foreach (var o in objectives)
				if (o.data.type == VisitorQuestType.Stats && o.exerciseType == type)
					o.Add(value);
		}

		public Cost PriceToSkip()
		{
			return new Cost(Cost.CostType.CoinsOnly, DynamicPrice.GetSkipCostNoFree(refreshTime.TotalSeconds), 0);
		}

		public void OnTrySkipQuest()
		{
			manager.SkipTimer(this);
		}

		/// <summary>
		/// The reward so far; equipment that serves an unfinished objective adds its bonus.
		/// </summary>
		public QuestEstimatedRewards CalculateEstimatedRewards(IEquipmentInfo equipmentInfo)
		{
			var result = new QuestEstimatedRewards(reward);
			result.money += bonus;
			var equipment = equipmentInfo as Logic.Estate.Equipment;
			// Adds the equipment's bonus once if one of its exercises serves an unfinished
			// objective, either by exercise id or, for a stats objective, by raising that stat.
			// Other IEquipmentInfo types add nothing.
			if (equipment != null && objectives.Any(o => !o.completed && equipment.estateType.exercises.Any(id =>
				o.data.type == VisitorQuestType.Exercise ? id == o.exercise.id : o.data.StatOf(DataTables.instance.GetExercise(id)) > 0)))
				result.money += equipment.estateType.bonus;
			return result;
		}
	}
}

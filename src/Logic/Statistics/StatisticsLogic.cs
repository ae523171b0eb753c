/*
 * Counts a visitor's finished exercises, completed quests and stat gains into one StatisticsData,
 * and raises the matching event after each record. Exercise ends arrive through a static event
 * subscribed in the constructor. Destroy must be called to unsubscribe, or the static event keeps
 * this instance alive and still recording.
 */
using Logic.Persons;
using Logic.Persons.Events;
using Logic.Statistics;
using Logic.Estate;
using Core;
using Data;
using UnityEngine;

namespace Logic.Statistics
{
	public class StatisticsLogic
	{
		public event OnStatisticsUpdated_QuestCompleted	OnStatisticsUpdated_QuestCompleted;
		public event OnStatisticsUpdated_StatsUp		OnStatisticsUpdated_StatsUp;
		public event OnStatisticsUpdated_EndExercise	OnStatisticsUpdated_EndExercise;

		Data.StatisticsData _data = new Data.StatisticsData();

		public StatisticsLogic(Logic.Core.IGameCore gameCore)
		{
			CharacterFinishingExerciseEvent.Event += OnCharacterFinishingExerciseEvent;
		}

		public void Destroy()
		{
			CharacterFinishingExerciseEvent.Event -= OnCharacterFinishingExerciseEvent;
		}

		public void OnQuestCompleted(Data.Quests.QuestType questType)
		{
			_data.quests.Add(questType);
			OnStatisticsUpdated_QuestCompleted(questType);
		}

		public void OnStatsUp(Data.ExersiseType type, int value)
		{
			_data.stats.Add(type, value);
			OnStatisticsUpdated_StatsUp(type, value);
		}

		/// <summary>
		/// Only visitors count. Player, Auto and DebugAutoPlay starts are recorded, Trainer starts
		/// are recorded unless the flags include EndsInOffline, and any other initiator is ignored.
		/// </summary>
		private void OnCharacterFinishingExerciseEvent(Person person, Equipment equipment, Exercise exercise, Data.Person.ExerciseInitiator initiator, ExerciseFlags flags)
		{
			if (person is Persons.PersonVisitor)
			{
				switch (initiator)
				{
				case Data.Person.ExerciseInitiator.Player:
				case Data.Person.ExerciseInitiator.Auto:
				case Data.Person.ExerciseInitiator.DebugAutoPlay:
					break;
				case Data.Person.ExerciseInitiator.Trainer:
					{
						if ((flags & ExerciseFlags.EndsInOffline) != 0)
						{
							return;
						}
					}
					break;
				default:
					return;
				}

				if (equipment == null || exercise == null)
				{
					Debug.LogErrorFormat("Statistics:OnPersonEndExercise : {0} {1}", equipment != null ? "" : "equipment is NULL", exercise != null ? "" : "exercise is NULL");
					return;
				}

				// The exercise is recorded and its event raised before any stat event. Each
				// positive stat then goes through OnStatsUp, so an exercise with arms 2 and cardio
				// 0 adds one Arms entry of 2 and raises one StatsUp.
				_data.exercises.Add(exercise.id, equipment.estateType.id, exercise.tier);
				OnStatisticsUpdated_EndExercise(equipment, exercise);

				if (exercise.stats.arms > 0) OnStatsUp(Data.ExersiseType.Arms, exercise.stats.arms);
				if (exercise.stats.legs > 0) OnStatsUp(Data.ExersiseType.Legs, exercise.stats.legs);
				if (exercise.stats.cardio > 0) OnStatsUp(Data.ExersiseType.Cardio, exercise.stats.cardio);
				if (exercise.stats.torso > 0) OnStatsUp(Data.ExersiseType.Torso, exercise.stats.torso);
			}
		}
	}
}

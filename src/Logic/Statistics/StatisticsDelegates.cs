/*
 * Callback signatures for statistics updates: quest completion, stat gains by type and amount, and
 * the end of an exercise.
 */
using Data;
using Data.Quests;
using Logic.Estate;

namespace Logic.Statistics
{
	public delegate void OnStatisticsUpdated_QuestCompleted(QuestType questType);

	public delegate void OnStatisticsUpdated_StatsUp(ExersiseType type, int value);

	public delegate void OnStatisticsUpdated_EndExercise(Equipment equipment, Exercise exercise);
}

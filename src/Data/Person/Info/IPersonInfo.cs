/*
 * A read-only view of a person that the juicer, sportsman, trainer and visitor interfaces extend.
 * It covers identity, state, room, the current workout with its timing, control and training
 * flags, and appearance.
 */
using System;

namespace Data.Person.Info
{
	public interface IPersonInfo
	{
		int id { get; }
		string name { get; }
		PersonState state { get; }
		string roomName { get; }
		Exercise workoutExercise { get; }
		int workoutEquipmentId { get; }
		double exerciseTotalTime { get; }
		DateTime exerciseEndTime { get; }
		bool isPlayerControllable { get; }
		bool canBeTrainedByPlayer { get; }
		bool isTraining { get; }
		int stoppedAvoidanceDelta { get; }
		bool useExtendedIdleAnimation { get; }
		PersonAppearance appearance { get; }
	}
}

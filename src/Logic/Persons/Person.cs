/*
 * Base logic state of a club person, shown to the presentation through IPersonInfo. PersonManager
 * owns and changes the internal timing and exercise fields, and subclasses override the
 * controllability flags.
 */
using System;
using Data;
using Data.Person;
using Data.Person.Info;
using Logic.Estate;

namespace Logic.Persons
{
	public class Person : IPersonInfo
	{
		public int id { get; set; }
		public string name { get; set; }
		public PersonState state { get; set; }
		public string roomName { get; set; }
		public PersonAppearance appearance { get; set; }

		/// <summary>
		/// End of the current timed state (entering, pending, complete, leaving); the workout
		/// itself ends at exerciseEnd.
		/// </summary>
		internal DateTime stateEnd;
		internal Exercise exercise;
		internal Equipment equipment;
		internal ExerciseInitiator initiator;
		/// <summary>
		/// Taken from the exercise data when the exercise is scheduled; exerciseEnd is fixed only
		/// once the workout actually begins.
		/// </summary>
		internal TimeSpan duration;
		internal DateTime exerciseEnd;

		public Exercise workoutExercise { get { return exercise; } }
		public int workoutEquipmentId { get { return equipment != null ? equipment.id : Data.Estate.EquipmentData.InvalidId; } }
		public double exerciseTotalTime { get { return duration.TotalSeconds; } }
		public DateTime exerciseEndTime { get { return exerciseEnd; } }
		public virtual bool isPlayerControllable { get { return false; } }
		public virtual bool canBeTrainedByPlayer { get { return false; } }
		/// <summary>
		/// Only a workout started by a trainer counts as training.
		/// </summary>
		public virtual bool isTraining { get { return state == PersonState.Workout && initiator == ExerciseInitiator.Trainer; } }
		public int stoppedAvoidanceDelta { get { return 0; } }
		public bool useExtendedIdleAnimation { get { return this is PersonTrainer; } }

		/// <summary>
		/// Copies identity, state and appearance but none of the exercise fields, so a replacement
		/// starts with no equipment or exercise.
		/// </summary>
		internal void CopyFrom(Person other)
		{
			id = other.id;
			name = other.name;
			state = other.state;
			roomName = other.roomName;
			appearance = other.appearance;
			stateEnd = other.stateEnd;
		}
	}
}

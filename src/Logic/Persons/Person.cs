using System;
using Data;
using Data.Person;
using Data.Person.Info;

namespace Logic.Persons
{
	public class Person : IPersonInfo
	{
		public int id { get; set; }
		public string name { get; set; }
		public PersonState state { get; set; }
		public string roomName { get; set; }
		public PersonAppearance appearance { get; set; }
		public Exercise workoutExercise { get { throw new System.NotImplementedException(); } }
		public int workoutEquipmentId { get { throw new System.NotImplementedException(); } }
		public double exerciseTotalTime { get { throw new System.NotImplementedException(); } }
		public DateTime exerciseEndTime { get { throw new System.NotImplementedException(); } }
		public bool isPlayerControllable { get { throw new System.NotImplementedException(); } }
		public bool canBeTrainedByPlayer { get { throw new System.NotImplementedException(); } }
		public bool isTraining { get { throw new System.NotImplementedException(); } }
		public int stoppedAvoidanceDelta { get { throw new System.NotImplementedException(); } }
		public bool useExtendedIdleAnimation { get { throw new System.NotImplementedException(); } }
	}
}

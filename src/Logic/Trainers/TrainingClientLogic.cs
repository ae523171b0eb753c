/*
 * Wraps one client slot of a trainer, identified by idx, and derives its display state from a lock
 * callback and the assigned client's visitor quest. Setting client also writes the client's id, or
 * InvalidId for null, into personData.clientIds at idx. The constructor stores the given client
 * without writing that array.
 */
using System;
using Data.Person;
using Logic.Persons;

namespace Logic.Trainers
{
	public class TrainingClientLogic
	{
		private PersonTrainerData personData;
		private PersonTrainerClient client_;
		
		private int idx;

		private Func<int, bool> isLocked;

		public int lvlUnlock { get; private set; }

		public TrainingClientLogic(PersonTrainerData personData, int idx, PersonTrainerClient client, Func<int, bool> isLocked, int lvlUnlock)
		{
			this.personData = personData;
			this.client_ = client;
			
			this.idx = idx;		
			this.isLocked = isLocked;
			this.lvlUnlock = lvlUnlock;
		}
			
		public PersonTrainerClient client
		{
			get { return client_; }
			set { SetClient(value); }
		}

		public TrainerClientType state { get {return GetState(); } }

		public bool assigned { get { return client != null; } }

		public bool completed
		{
			get { return client != null && (client.visitorQuest == null || client.visitorQuest.completed); }
		}

		public int iterationsGoal
		{
			get { return client != null && client.visitorQuest != null ? client.visitorQuest.iterationsGoal : 0; }
		}

		public int iterationsDone
		{
			get { return client != null && client.visitorQuest != null ? client.visitorQuest.iterationsDone : 0; }
		}

		private TrainerClientType GetState()
		{
			// Locked takes precedence over an assigned client. A client with no visitor quest
			// counts as Done, since completed treats a missing quest as finished.
			if (isLocked(idx))
				return TrainerClientType.Locked;

			if (client == null)
				return TrainerClientType.Empty;

			if (completed)
				return TrainerClientType.Done;
			
			return TrainerClientType.InProgress;
		}
		
		private void SetClient(PersonTrainerClient client)
		{
			client_ = client;
			personData.clientIds[idx] = client == null ? Data.Person.PersonData.InvalidId : client.id;
		}
	}
}

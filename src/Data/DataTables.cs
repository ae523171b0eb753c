using System.Collections.Generic;
using Data.Person;

namespace Data
{
	public class DataTables
	{
		public static DataTables instance { get { throw new System.NotImplementedException(); } }

		public TrainerUnlock[] trainerUnlocks { get; set; }
		public Dictionary<int, TrainerName> trainerNames { get; set; }
	}
}

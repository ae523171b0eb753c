/*
 * Game tables deserialized from an embedded JSON resource. The nested row classes mirror the JSON
 * shape. instance loads "Data.tables.json" on first access and caches the result. Load is shared
 * with Loc and reads enums by name. Property names must match the JSON keys exactly, because the
 * default options are case-sensitive.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Data.Estate;
using Data.Person;

namespace Data
{
	public class DataTables
	{
		public class TrainerLevel
		{
			public int xp { get; set; }
			public int clients { get; set; }
			public int coinsBonus { get; set; }
		}

		public class EquipmentRow
		{
			public int id { get; set; }
			public int estateType { get; set; }
			public int x { get; set; }
			public int y { get; set; }
			public int heading { get; set; }
		}

		public class ClubData
		{
			public string name { get; set; }
			public int width { get; set; }
			public int height { get; set; }
			public int sizePoints { get; set; }
			public int normalStyleMax { get; set; }
			public int firstExpandLevel { get; set; }
			public int decors { get; set; }
			public int decorStyle { get; set; }
			public int sportsmenMax { get; set; }
			public float arrivalSeconds { get; set; }
			public float sportsmanChance { get; set; }
			public int expandCells { get; set; }
			public int expandSizePoints { get; set; }
			public int expandSportsmen { get; set; }
			public EquipmentRow[] equipment { get; set; }
		}

		public class StyleLevel
		{
			public int points { get; set; }
			public int capacity { get; set; }
		}

		public class StorageItemRow
		{
			public int id { get; set; }
			public int count { get; set; }
			public string hintTitle { get; set; }
			public string hintDesc { get; set; }
		}

		public class StorageData
		{
			public int[] upgrades { get; set; }
			public int unlockLevel { get; set; }
			public StorageItemRow[] items { get; set; }
		}

		private static DataTables _instance;
		/// <summary>
		/// The first access reads and parses the resource; later accesses return the same object.
		/// </summary>
		public static DataTables instance { get { return _instance ?? (_instance = Load<DataTables>("tables.json")); } }

		public int startLevel { get; set; }
		public int startMoney { get; set; }
		public int startPlatinum { get; set; }
		public int playerLevelXp { get; set; }
		public TrainerUnlock[] trainerUnlocks { get; set; }
		public Dictionary<int, TrainerName> trainerNames { get; set; }
		public TrainerLevel[] trainerLevels { get; set; }
		public Exercise[] exercises { get; set; }
		public EstateType[] estateTypes { get; set; }
		public ClubData club { get; set; }
		public StyleLevel[] styleLevels { get; set; }
		public StorageData storage { get; set; }

		public Exercise GetExercise(int id)
		{
			// A linear search returning the first row with that id, or null when none matches.
			return exercises.FirstOrDefault(e => e.id == id);
		}

		public EstateType GetEstateType(int id)
		{
			// A linear search returning the first row with that id, or null when none matches.
			return estateTypes.FirstOrDefault(e => e.id == id);
		}

		internal static T Load<T>(string file)
		{
			// The resource name is "Data." plus the file name, for example "Data.Loc.json". A
			// missing resource gives a null stream, which Deserialize rejects with an exception.
			using (var s = typeof(DataTables).Assembly.GetManifestResourceStream("Data." + file))
			{
				var options = new JsonSerializerOptions();
				// Enums are read from names such as "ForFree"; plain numbers are still accepted by
				// default.
				options.Converters.Add(new JsonStringEnumConverter());
				return JsonSerializer.Deserialize<T>(s, options);
			}
		}
	}
}

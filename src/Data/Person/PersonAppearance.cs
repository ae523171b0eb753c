/*
 * How a person looks: mood, body type, race, and a mesh and clothes index for each part.
 * Scene.SetupData sizes its mesh sets from the VisibleMood and BodyType counts and names them by
 * PartType.
 */
namespace Data.Person
{
	public class PersonAppearance
	{
		public enum VisibleMood
		{
			Normal
		}

		public enum BodyType
		{
			Male,
			Female
		}

		public class BodyPart
		{
			public enum PartType
			{
				Head,
				Torso,
				Legs
			}

			public int meshIdx { get; set; }
			public int clothesIdx { get; set; }
		}

		public VisibleMood visibleMood { get; set; }
		public BodyType bodyType { get; set; }
		public int race { get; set; }
		public BodyPart[] bodyParts { get; set; }
	}
}

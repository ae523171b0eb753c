using Data;

namespace View.UI
{
	public class GUICollections
	{
		public SpritesList exerciseSpritesList { get; set; }
		public SpritesList stateSpritesList { get; set; }

		public static int GetIconIdxForExerciseType(ExersiseType type)
		{
			throw new System.NotImplementedException();
		}
	}
}

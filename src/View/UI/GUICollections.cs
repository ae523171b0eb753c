/*
 * Icon lists for the UI, built from placeholders when the class is constructed, plus a mapping
 * from exercise type to an icon index. GetIconIdxForExerciseType returns a State value, so its
 * index lines up with stateSpritesList.
 */
using UnityEngine;
using Data;
using View.UI.OverheadUI.Data;

namespace View.UI
{
	/// <summary>
	/// The game's icon lists; the art is blank placeholders named by list and index ("exercise_3").
	/// stateSpritesList follows OverheadUIDataCharacter.State.
	/// </summary>
	public class GUICollections
	{
		const int exerciseIconsCount = 8;

		public SpritesList exerciseSpritesList { get; set; } = Placeholders("exercise", exerciseIconsCount);
		/// <summary>
		/// Sized to the number of State values, so each State cast to int has a sprite as long as
		/// the values run from 0 without gaps.
		/// </summary>
		public SpritesList stateSpritesList { get; set; } = Placeholders("state", System.Enum.GetValues(typeof(OverheadUIDataCharacter.State)).Length);

		public static int GetIconIdxForExerciseType(ExersiseType type)
		{
			switch (type)
			{
			case ExersiseType.Arms: return (int)OverheadUIDataCharacter.State.Arms;
			case ExersiseType.Legs: return (int)OverheadUIDataCharacter.State.Legs;
			case ExersiseType.Cardio: return (int)OverheadUIDataCharacter.State.Cardio;
			// Any other exercise type maps to Torso.
			default: return (int)OverheadUIDataCharacter.State.Torso;
			}
		}

		public static SpritesList Placeholders(string name, int count)
		{
			Sprite[] array = new Sprite[count];
			for (int i = 0; i < count; i++)
				array[i] = new Sprite(name + "_" + i);
			return new SpritesList { array = array };
		}
	}
}

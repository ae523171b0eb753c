using UnityEngine;
using View.UI.OverheadUI.Components;

namespace View.UI.OverheadUI.Data
{
	/// <summary>
	/// What a character's icon shows: the state sprite, the level (above 0), the exercise sprite for
	/// a desire, the stat points remaining (above 0).
	/// </summary>
	public class OverheadUIDataCharacter
	{
		public enum State
		{
			Angry,
			Happy,
			Question,
			BecameSportsmen,
			Gold,
			Desire,
			Arms,
			Cardio,
			Legs,
			Torso,
			Complete,
			TimequestNew,
			Bored,
			Timer
		}

		public State state { get; set; }
		public int level { get; set; }
		public int actionIcon { get; set; }
		public int statRemaining { get; set; }

		public void ApplyData(SingleActionIcon icon)
		{
			Base.UIGenericView view = icon.genericView;
			view.SetSprite("state", new Sprite("state_" + (int)state));
			view.SetText("level", level.ToString());
			view.SetActive("level", level > 0);
			view.SetSprite("action", new Sprite("exercise_" + actionIcon));
			view.SetActive("action", state == State.Desire);
			view.SetText("stat", statRemaining.ToString());
			view.SetActive("stat", statRemaining > 0);
		}
	}
}

using View.UI.OverheadUI.Components;

namespace View.UI.OverheadUI.Data
{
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
			throw new System.NotImplementedException();
		}
	}
}

namespace View.UI.HUD
{
	public class HUDExerciseSelectorPanel
	{
		public void SetActiveMode(bool active)
		{
			throw new System.NotImplementedException();
		}

		public void Hide()
		{
			throw new System.NotImplementedException();
		}
	}
}

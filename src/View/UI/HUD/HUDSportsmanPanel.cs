using Presentation.Facades;

namespace View.UI.HUD
{
	public class HUDSportsmanPanel
	{
		public void Init(PresentationCharacterManagerBase manager)
		{
			throw new System.NotImplementedException();
		}
	}
}

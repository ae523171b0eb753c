using Presentation.Facades;
using View.UI.Base;

namespace View.UI.HUD
{
	public class HUDSportsmanPanel : UIGenericMonoBehaviour
	{
		public PresentationCharacterManagerBase manager { get; private set; }

		public void Init(PresentationCharacterManagerBase manager)
		{
			this.manager = manager;
		}
	}
}

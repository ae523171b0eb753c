using Presentation.Facades;
using View.UI.Base;

namespace View.UI.HUD
{
	public class HUDSportsmanPanel : UIGenericMonoBehaviour
	{
		/// <summary>
		/// The plain panel needs nothing of the manager that the character presenter hands in.
		/// </summary>
		public void Init(PresentationCharacterManagerBase manager)
		{
		}
	}
}

using View.UI.HUD.VisitorPanel;

namespace View.UI.HUD
{
	public class HUDPersonPanel
	{
		public HUDVisitorPanel visitor { get { throw new System.NotImplementedException(); } }
		public HUDTrainerPanel trainer { get { throw new System.NotImplementedException(); } }

		public void ShowVisitor()
		{
			throw new System.NotImplementedException();
		}

		public void ShowTrainer()
		{
			throw new System.NotImplementedException();
		}

		public void OnCharacterDeselected()
		{
			throw new System.NotImplementedException();
		}
	}
}

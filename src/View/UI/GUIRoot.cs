using UnityEngine;
using View.UI.Base;
using View.UI.HUD;

namespace View.UI
{
	public class GUIRoot : MonoBehaviour
	{
		public HUDView hud { get { throw new System.NotImplementedException(); } }
		public WindowsManager windows { get { throw new System.NotImplementedException(); } }
		public HQView hq { get { throw new System.NotImplementedException(); } }
		public TrainersView trainers { get { throw new System.NotImplementedException(); } }
		public TrainerInfoView trainerInfo { get { throw new System.NotImplementedException(); } }
		public StyleWindowView styleWindow { get { throw new System.NotImplementedException(); } }
		public UIBaseView shopUltimate { get { throw new System.NotImplementedException(); } }
		public VisitorQuestsView visitorQuests { get { throw new System.NotImplementedException(); } }
		public MakeJuiceView makeJuice { get { throw new System.NotImplementedException(); } }
		public ConfirmWnd confirmWnd { get { throw new System.NotImplementedException(); } }
		public DbgView dbgView { get { throw new System.NotImplementedException(); } }

		public static void ResetIsolatedRect()
		{
			throw new System.NotImplementedException();
		}

		public StorageView storage { get { throw new System.NotImplementedException(); } }
	}
}

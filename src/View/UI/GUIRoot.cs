/*
 * Gives the GUI's parts by path under this object and makes any missing part on first access, so
 * callers never get null. Each property calls Part again with no caching; a later call finds the
 * child made before, because Transform.Find also sees inactive children. Window parts nest under
 * the windows part, which Part reaches through the windows property.
 */
using UnityEngine;
using View.UI.Base;
using View.UI.HUD;

namespace View.UI
{
	/// <summary>
	/// Each part is the child of that name ("hud", "windows", "windows/trainers", ...), made with its
	/// component when missing; windows are made hidden.
	/// </summary>
	public class GUIRoot : MonoBehaviour
	{
		public HUDView hud { get { return Part<HUDView>("hud", false); } }
		public WindowsManager windows { get { return Part<WindowsManager>("windows", false); } }
		public HQView hq { get { return Part<HQView>("windows/hq", true); } }
		public TrainersView trainers { get { return Part<TrainersView>("windows/trainers", true); } }
		public TrainerInfoView trainerInfo { get { return Part<TrainerInfoView>("windows/trainerInfo", true); } }
		public StyleWindowView styleWindow { get { return Part<StyleWindowView>("windows/styleWindow", true); } }
		public UIBaseView shopUltimate { get { return Part<UIBaseView>("windows/shopUltimate", true); } }
		public VisitorQuestsView visitorQuests { get { return Part<VisitorQuestsView>("windows/visitorQuests", true); } }
		public MakeJuiceView makeJuice { get { return Part<MakeJuiceView>("windows/makeJuice", true); } }
		public ConfirmWnd confirmWnd { get { return Part<ConfirmWnd>("windows/confirmWnd", true); } }
		public TutorialMsgView tutorial { get { return Part<TutorialMsgView>("tutorial", true); } }
		public DbgView dbgView { get { return Part<DbgView>("dbgView", false); } }

		/// <summary>
		/// The stand-in GUI isolates no input rect, so there is nothing to reset.
		/// </summary>
		public static void ResetIsolatedRect()
		{
		}

		T Part<T>(string path, bool window) where T : Component
		{
			Transform t = transform.Find(path);
			if (t == null)
			{
				// For "windows/hq" the slash is at 7, so the new object is named "hq" and goes
				// under the windows part; "dbgView" has no slash (-1), so it sits directly under
				// this object.
				int slash = path.LastIndexOf('/');
				Transform parent = slash < 0 ? transform : windows.transform;
				t = new GameObject(path.Substring(slash + 1), typeof(RectTransform)).transform;
				t.SetParent(parent, false);
				// A window made here starts inactive, so it stays hidden until it is shown.
				if (window)
					t.gameObject.SetActive(false);
			}
			// An object found by path may lack the component; it is added then.
			return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
		}

		public StorageView storage { get { return Part<StorageView>("windows/storage", true); } }
	}
}

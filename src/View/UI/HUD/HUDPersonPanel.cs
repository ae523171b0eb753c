/*
 * Person panel that shows either its visitor sub-panel or its trainer sub-panel, never both.
 * ShowVisitor and ShowTrainer activate the panel with one child on and the other off, and
 * OnCharacterDeselected turns all three off. The sub-panels are looked up by child name on each
 * access.
 */
using View.UI.Base;
using View.UI.HUD.VisitorPanel;

namespace View.UI.HUD
{
	public class HUDPersonPanel : UIGenericMonoBehaviour
	{
		public HUDVisitorPanel visitor { get { return genericView.GetComponent<HUDVisitorPanel>("visitor"); } }
		public HUDTrainerPanel trainer { get { return genericView.GetComponent<HUDTrainerPanel>("trainer"); } }

		public void ShowVisitor()
		{
			Show(true);
		}

		public void ShowTrainer()
		{
			Show(false);
		}

		public void OnCharacterDeselected()
		{
			visitor.gameObject.SetActive(false);
			trainer.gameObject.SetActive(false);
			gameObject.SetActive(false);
		}

		void Show(bool showVisitor)
		{
			gameObject.SetActive(true);
			visitor.gameObject.SetActive(showVisitor);
			// One flag drives both children, so exactly one of them is active.
			trainer.gameObject.SetActive(!showVisitor);
		}
	}
}

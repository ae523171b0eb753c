/*
 * HQ window. Awake wires the close button and a staff button that calls onStaffClick when it is
 * set, and two setters show the trainers lock and set its caption.
 */
using System;
using View.UI.Base;

namespace View.UI
{
	public class HQView : UIBaseView
	{
		public Action onStaffClick { get; set; }
		public bool trainersLock { set { genericView.SetActive("trainersLock", value); } }
		public string trainersLockCaption { set { genericView.SetText("trainersLock/caption", value); } }

		void Awake()
		{
			BindCloseButton();
			// The handler is read at click time, so it can be assigned after Awake.
			genericView.SetButtonCallback("btnStaff", () => {
				if (onStaffClick != null)
					onStaffClick();
			});
		}
	}
}

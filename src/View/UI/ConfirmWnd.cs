using System;
using UnityEngine;
using Data;
using View.UI.Base;

namespace View.UI
{
	/// <summary>
	/// A question with confirm and cancel; each showing clears the handlers, so the caller sets them
	/// after. Either button hides the window, then calls its handler.
	/// </summary>
	public class ConfirmWnd : UIBaseView
	{
		public Action OnConfirm { get; set; }
		public Action OnCancel { get; set; }

		void Awake()
		{
			genericView.SetButtonCallback("btnConfirm", () => Answer(OnConfirm));
			genericView.SetButtonCallback("btnCancel", () => Answer(OnCancel));
		}

		/// <summary>
		/// A price above 0 shows beside the confirm caption.
		/// </summary>
		public void OnCustom(string header, string message, Sprite icon, bool showCancel, string confirmCaption = null, int price = 0)
		{
			OnConfirm = null;
			OnCancel = null;
			genericView.SetText("header", header);
			genericView.SetText("message", message);
			genericView.SetSprite("icon", icon);
			genericView.SetActive("icon", icon != null);
			genericView.SetActive("btnCancel", showCancel);
			genericView.SetText("btnCancel/caption", Loc.Get("idCancel"));
			genericView.SetText("btnConfirm/caption", confirmCaption ?? Loc.Get("idOk"));
			genericView.SetText("btnConfirm/price", price.ToString());
			genericView.SetActive("btnConfirm/price", price > 0);
			Show();
		}

		public void OnCantAddSportsmen(string buttonLocId)
		{
			OnCustom(Loc.Get("cantAddSportsmenHeader"), Loc.Get("cantAddSportsmenMessage"), null, true, Loc.Get("idExpand"));
			genericView.SetText("btnCancel/caption", Loc.Get(buttonLocId));
		}

		void Answer(Action handler)
		{
			Hide();
			if (handler != null)
				handler();
		}
	}
}

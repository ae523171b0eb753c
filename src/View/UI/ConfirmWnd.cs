using System;
using UnityEngine;

namespace View.UI
{
	public class ConfirmWnd
	{
		public Action OnConfirm { get; set; }
		public Action OnCancel { get; set; }

		public void OnCustom(string header, string message, Sprite icon, bool showCancel, string confirmCaption = null, int price = 0)
		{
			throw new System.NotImplementedException();
		}

		public void OnCantAddSportsmen(string buttonLocId)
		{
			throw new System.NotImplementedException();
		}
	}
}

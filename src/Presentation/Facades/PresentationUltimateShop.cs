using UnityEngine;
using Presentation.Base;

namespace Presentation.Facades
{
	public class PresentationUltimateShop : MonoBehaviour
	{
		private BasePresentationCommon common;

		/// <summary>
		/// The shop has a single page here, so the decor page is the shop window itself.
		/// </summary>
		public void ShowDecor()
		{
			if (!common.gui.shopUltimate.isShown)
				common.gui.shopUltimate.Show();
		}
	}
}

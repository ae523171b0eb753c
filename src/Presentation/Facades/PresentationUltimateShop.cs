using UnityEngine;

namespace Presentation.Facades
{
	public class PresentationUltimateShop : MonoBehaviour
	{
		public void ShowDecor()
		{
			throw new System.NotImplementedException();
		}
	}
}

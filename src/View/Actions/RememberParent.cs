using UnityEngine;

namespace View.Actions
{
	public class RememberParent : MonoBehaviour
	{
		public void ResetParent()
		{
			throw new System.NotImplementedException();
		}
	}
}

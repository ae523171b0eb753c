using UnityEngine;

namespace View.UI.OverheadUI.Components
{
	public class JuicerOrderIcon
	{
		public class Holder : OverheadIconHolder
		{
			public void Instantiate(Transform parent, bool hidden)
			{
				throw new System.NotImplementedException();
			}
		}
	}
}

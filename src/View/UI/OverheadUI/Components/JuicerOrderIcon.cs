using UnityEngine;

namespace View.UI.OverheadUI.Components
{
	public class JuicerOrderIcon : MonoBehaviour
	{
		/// <summary>
		/// One icon shared by the juicers: an actor letting it go hides it and takes it back here.
		/// </summary>
		public class Holder : OverheadIconHolder
		{
			public void Instantiate(Transform parent, bool hidden)
			{
				GameObject go = new GameObject("JuicerOrderIcon");
				go.transform.SetParent(parent, false);
				go.AddComponent<JuicerOrderIcon>();
				icon = go.AddComponent<OverheadUIIcon>();
				icon.visible = !hidden;
			}

			public override void Release()
			{
				icon.visible = false;
				icon.transform.SetParent(null, false);
			}
		}
	}
}

using UnityEngine;

namespace View.UI.OverheadUI
{
	/// <summary>
	/// Holds a new copy of the icon prefab, with an OverheadUIIcon on it.
	/// </summary>
	public class OverheadIconInstanceHolder<T> : OverheadIconHolder where T : Component
	{
		public T instance { get; private set; }

		public OverheadIconInstanceHolder(T prefab)
		{
			instance = Object.Instantiate(prefab);
			icon = instance.GetComponent<OverheadUIIcon>() ?? instance.gameObject.AddComponent<OverheadUIIcon>();
		}
	}
}

namespace View.UI.OverheadUI
{
	public class OverheadIconHolder
	{
		public OverheadUIIcon icon { get; protected set; }

		/// <summary>
		/// The actor is done with the icon: an icon of its own is destroyed.
		/// </summary>
		public virtual void Release()
		{
			if (icon != null)
				UnityEngine.Object.Destroy(icon.gameObject);
		}
	}
}

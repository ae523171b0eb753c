namespace View.UI.OverheadUI
{
	public class OverheadIconInstanceHolder<T> : OverheadIconHolder
	{
		public T instance { get; private set; }

		public OverheadIconInstanceHolder(T prefab)
		{
			throw new System.NotImplementedException();
		}
	}
}

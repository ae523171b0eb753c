namespace Core.Assets
{
	/// <summary>
	/// One shared instance of an asset type, made on first use (the scene may set it before).
	/// </summary>
	public class SingletonResource<T> where T : class
	{
		private static T _instance;

		public static T instance
		{
			get
			{
				if (_instance == null)
					_instance = typeof(UnityEngine.ScriptableObject).IsAssignableFrom(typeof(T))
						? UnityEngine.ScriptableObject.CreateInstance(typeof(T)) as T
						: (T)System.Activator.CreateInstance(typeof(T), true);
				return _instance;
			}
			set { _instance = value; }
		}
	}
}

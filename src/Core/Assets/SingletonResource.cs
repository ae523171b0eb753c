namespace Core.Assets
{
	public class SingletonResource<T>
	{
		public static T instance { get { throw new System.NotImplementedException(); } }
	}
}

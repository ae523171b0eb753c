namespace Data
{
	public static class Loc
	{
		public static string Get(string id, params object[] args)
		{
			throw new System.NotImplementedException();
		}
	}
}

namespace Example
{
	/// <summary>
	/// What Unity loads from the scene and its prefabs, built by hand.
	/// </summary>
	public static class Scene
	{
		public static void Build()
		{
		}
	}
}

using System;

namespace Example
{
	/// <summary>
	/// The start: builds the scene as Unity would load it, then reads the player's actions from standard input, one a
	/// line, and prints what the screen shows.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			var host = new Host(Console.Out);
			host.Start();
			string line;
			while ((line = Console.ReadLine()) != null)
				host.Execute(line);
		}
	}
}

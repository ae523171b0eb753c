using System;

namespace Core
{
	/// <summary>
	/// The game's clock: game time since the start, so exercise and quest timers follow the frames.
	/// </summary>
	public static class GameTime
	{
		private static readonly DateTime start = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static DateTime now { get { return start.AddSeconds(UnityEngine.Time.time); } }
	}
}

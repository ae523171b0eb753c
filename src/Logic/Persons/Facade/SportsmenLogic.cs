/*
 * Thin helper over the core's persons and rooms: it creates sportsmen, checks the club's sportsman
 * limit, and shows the style window when that limit is reached.
 */
using System.Linq;
using Logic.Core;

namespace Logic.Persons.Facade
{
	public class SportsmenLogic
	{
		private readonly GameCore core;

		public SportsmenLogic(GameCore core)
		{
			this.core = core;
		}

		public void Debug_CreateSportsman()
		{
			core.persons.CreateSportsman();
		}

		public bool CanAdd()
		{
			// Counts the current sportsmen on every call; e.g. 3 sportsmen with sportsmenMax 3
			// gives false.
			return core.persons.persons.Values.Count(p => p is PersonSportsman) < core.rooms.sportsmenMax;
		}

		public void ShowExpandMemebersLimit()
		{
			// Does nothing when no character facade is registered.
			core.persons.facade?.ShowStyleWindow();
		}
	}
}

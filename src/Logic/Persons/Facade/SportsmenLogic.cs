using System.Linq;
using Data;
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
			return core.persons.persons.Values.Count(p => p is PersonSportsman) < DataTables.instance.club.sportsmenMax + core.rooms.expansions * DataTables.instance.club.expandSportsmen;
		}

		public void ShowExpandMemebersLimit()
		{
			core.persons.facade?.ShowStyleWindow();
		}
	}
}

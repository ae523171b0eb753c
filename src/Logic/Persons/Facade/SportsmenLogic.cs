namespace Logic.Persons.Facade
{
	public class SportsmenLogic
	{
		public void Debug_CreateSportsman()
		{
			throw new System.NotImplementedException();
		}

		public bool CanAdd()
		{
			throw new System.NotImplementedException();
		}

		public void ShowExpandMemebersLimit()
		{
			throw new System.NotImplementedException();
		}
	}
}

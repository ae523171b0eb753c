using Data.Person;
using Data.Person.Info;

namespace Logic.Persons
{
	public class PersonSportsman : Person, IPersonSportsmanInfo
	{
		public SportsmanType sportsmanType { get; set; }
	}
}

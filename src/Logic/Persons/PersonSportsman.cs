/*
 * Sportsman person: the base person state plus the sportsman info interface.
 */
using Data.Person.Info;

namespace Logic.Persons
{
	public class PersonSportsman : Person, IPersonSportsmanInfo
	{
	}
}

/*
 * Read-only view of the person registry: the selected id, persons by id, and the cached appearance
 * for each trainer slot.
 */
using System.Collections.Generic;
using Data.Person;

namespace Logic.Persons
{
	public interface IPersonManager
	{
		int selectedCharacterId { get; }
		Dictionary<int, Person> persons { get; }
		PersonAppearance GetTrainerAppearance(int trainerIdx);
	}
}

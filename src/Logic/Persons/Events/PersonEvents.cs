/*
 * Static events raised by the person logic: an exercise finishing, trainer experience and level
 * changes, selection, sportsman type changes, births and skip overheads. Two events declare their
 * own delegate types so handlers receive named parameters; the others pass the event class itself
 * as the first type argument.
 */
using Core.EventSystem;
using Data;
using Data.Person;
using Data.Person.Info;
using Data.Room;
using Logic.Estate;

namespace Logic.Persons.Events
{
	public class CharacterFinishingExerciseEvent : StaticEvent<CharacterFinishingExerciseEvent, Person, Equipment, Exercise, ExerciseInitiator, ExerciseFlags>
	{
	}

	public class CharacterExperienceUpdatedEvent : StaticEvent<CharacterExperienceUpdatedEvent, Person, int>
	{
	}

	public class CharacterLevelUpEvent : StaticEvent<CharacterLevelUpEvent, Person, int>
	{
	}

	public class SetSelectionEvent : StaticEvent<SetSelectionEvent.Delegate, Person, bool, bool>
	{
		public delegate void Delegate(Person person, bool selected, bool focus);
	}

	public class SportsmanTypeChangedEvent : StaticEvent<SportsmanTypeChangedEvent, PersonSportsman, SportsmanType>
	{
	}

	/// <summary>
	/// Sent both when PersonManager adds a person and when a claimed visitor is replaced by a
	/// sportsman.
	/// </summary>
	public class CharacterBirthEvent : StaticEvent<CharacterBirthEvent, Person, bool, CharacterDestination>
	{
	}

	public class CharacterShowReadyToSkipOverhead : StaticEvent<CharacterShowReadyToSkipOverhead.Delegate, IPersonInfo>
	{
		public delegate void Delegate(IPersonInfo personInfo);
	}
}

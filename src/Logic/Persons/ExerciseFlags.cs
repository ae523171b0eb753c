/*
 * Bit flags, combinable with |, marking an exercise as having started or ended offline.
 */
using System;

namespace Logic.Persons
{
	[Flags]
	public enum ExerciseFlags
	{
		StartsInOffline = 1,
		EndsInOffline = 2
	}
}

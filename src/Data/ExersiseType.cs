/*
 * Stat areas whose numeric values 0 to 3 serve as array indexes in StatsStat.
 */
namespace Data
{
	public enum ExersiseType
	{
		Arms,
		Legs,
		Cardio,
		Torso
	}
}

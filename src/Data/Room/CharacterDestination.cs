/*
 * Value-type destination options: a dynamic flag and a distance multiplier.
 */
namespace Data.Room
{
	public struct CharacterDestination
	{
		public bool isDynamic { get; set; }
		public float distanceMultiplier { get; set; }
	}
}

/*
 * Social animation kinds; only Refuse is declared.
 */
namespace Data.Person
{
	public enum AnimationSocial
	{
		Refuse
	}
}

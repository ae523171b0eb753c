/*
 * Room kinds; only Club is declared.
 */
namespace Data.Room
{
	public enum RoomType
	{
		Club
	}
}

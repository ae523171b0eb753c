/*
 * Objective kinds: one specific exercise, or the stats of an area.
 */
namespace Data.Quests.Visitor
{
	public enum VisitorQuestType
	{
		Exercise,
		Stats
	}
}

/*
 * Quest kinds; StatisticsData.quests stores one per entry.
 */
namespace Data.Quests
{
	public enum QuestType
	{
		Visitor
	}
}

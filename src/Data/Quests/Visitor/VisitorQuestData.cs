/*
 * Holds ObjectiveType, whose members share their names with VisitorQuestType.
 */
namespace Data.Quests.Visitor
{
	public class VisitorQuestData
	{
		public enum ObjectiveType
		{
			Exercise,
			Stats
		}
	}
}

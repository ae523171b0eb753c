/*
 * The three display modes a quest row can be in.
 */
namespace View.UI
{
	public enum VisitorQuestsViewItemType
	{
		Visitor,
		Timer,
		NextVisitor
	}
}

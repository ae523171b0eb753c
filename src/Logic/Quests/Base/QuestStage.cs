/*
 * Stages of a visitor quest, as LogicCharacterManager.GetQuestStage reports them.
 */
namespace Logic.Quests.Base
{
	public enum QuestStage
	{
		New,
		InProgress,
		Completed
	}
}

/*
 * Kinds of quest reward: coins, or becoming sportsmen.
 */
namespace Data.Quests
{
	public enum QuestRewardType
	{
		Coins,
		BecameSportsmen
	}
}

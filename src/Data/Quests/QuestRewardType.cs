namespace Data.Quests
{
	public enum QuestRewardType
	{
		BecameSportsmen
	}
}

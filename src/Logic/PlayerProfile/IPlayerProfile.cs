namespace Logic.PlayerProfile
{
	public interface IPlayerProfile
	{
		int level { get; }
	}
}

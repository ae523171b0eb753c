/*
 * A trainer view that adds level, experience progress and text, a client maximum, a coin bonus and
 * the next unlock.
 */
namespace Data.Person.Info
{
	public interface IPersonTrainerInfo : IPersonInfo
	{
		int level { get; }
		float expProgress { get; }
		string expTxt { get; }
		int clientsMax { get; }
		int coinsBonus { get; }
		TrainerNextUnlockInfo nextUnlock { get; }
	}
}

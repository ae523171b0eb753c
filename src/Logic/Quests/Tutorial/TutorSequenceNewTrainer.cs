using Core.Analytics;
using Data;
using Logic.Core;

namespace Logic.Quests.Tutorial
{
	public class TutorSequenceNewTrainer
	{
		public TutorSequenceNewTrainer(IGameCore gameCore, object presenter, Cost cost, Analytics.MoneyInfo moneyInfo, string trainerName)
		{
			throw new System.NotImplementedException();
		}

		public void Init()
		{
			throw new System.NotImplementedException();
		}
	}
}

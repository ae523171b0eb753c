/*
 * Hires a named trainer as one tutorial step. Init builds the localized message. Run then checks
 * the level, spends the cost, creates the trainer and shows the message, and it calls onEnd on
 * every path.
 */
using System;
using Core.Analytics;
using Data;
using Logic.Core;
using UnityEngine;

namespace Logic.Quests.Tutorial
{
	/// <summary>
	/// Hires a trainer: pays the cost, brings the trainer in and introduces it on the overlay.
	/// </summary>
	public class TutorSequenceNewTrainer
	{
		private readonly IGameCore gameCore;
		private readonly ITutorialPresenter presenter;
		private readonly Cost cost;
		private readonly Analytics.MoneyInfo moneyInfo;
		private readonly string trainerName;
		private string message;

		public TutorSequenceNewTrainer(IGameCore gameCore, ITutorialPresenter presenter, Cost cost, Analytics.MoneyInfo moneyInfo, string trainerName)
		{
			this.gameCore = gameCore;
			this.presenter = presenter;
			this.cost = cost;
			this.moneyInfo = moneyInfo;
			this.trainerName = trainerName;
		}

		public void Init()
		{
			// Must run before Run, or the message shown is null.
			message = Loc.Get("tutorNewTrainer", trainerName);
		}

		internal void Run(Action onEnd)
		{
			var profile = gameCore.playerProfile;
			// The level check comes first, so money is never spent when the level is too low. A
			// failed payment also ends the step without creating a trainer.
			if (profile.level < cost.level || !profile.SpendMoney(cost.value, moneyInfo))
			{
				Debug.LogWarningFormat("TutorSequenceNewTrainer: can't pay {0} at level {1}", cost.value, profile.level);
				onEnd();
				return;
			}

			// The person manager must be a PersonManager, or this cast throws.
			var trainer = ((Logic.Persons.PersonManager)gameCore.personManager).CreateTrainer(trainerName);
			if (presenter != null)
				presenter.ShowMessage(message, trainer.id, onEnd);
			else
				onEnd();
		}
	}
}

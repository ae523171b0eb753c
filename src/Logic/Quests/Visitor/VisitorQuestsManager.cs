/*
 * Bridges the quests core to the presentation. Binding hands the presenter to the tutorial
 * manager, and the core's visitor-quest update is relayed as VisitorQuestsUpdatedEvent between
 * Awake and OnDestroy. The rest are pass-through queries over the core's quests, plus scene
 * lookups for the room manager and trainers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Rooms.Facade;
using Logic.Trainers.Facade;

namespace Logic.Quests.Visitor
{
	[BridgeBinder.BindBridgeInterface(typeof(Presentation.Facades.PresentationQuests))]
	public class VisitorQuestsManager : Logic.FacadesBase.BaseLogicFacade
	{
		public event Action VisitorQuestsUpdatedEvent;

		[BridgeBinder.BindBridgeSubscribe]
		private void Subscribe(Presentation.Facades.PresentationQuests presenter)
		{
			gameCore.quests.tutorial.Presenter = presenter;
		}

		private void Awake()
		{
			gameCore.quests.onVisitorQuestsUpdated += OnVisitorQuestsUpdated;
		}

		private void OnDestroy()
		{
			// The handler is removed only while gameCore still exists at teardown.
			if (gameCore != null)
				gameCore.quests.onVisitorQuestsUpdated -= OnVisitorQuestsUpdated;
		}

		private void OnVisitorQuestsUpdated()
		{
			VisitorQuestsUpdatedEvent?.Invoke();
		}

		public bool isTutorialRunning { get { return gameCore.quests.tutorial.isRunning; } }

		public Logic.Quests.Juicer.JuiceQuestLogic GetJuiceQuest(int id)
		{
			Logic.Quests.Juicer.JuiceQuestLogic quest;
			return gameCore.quests.juiceQuests.TryGetValue(id, out quest) ? quest : null;
		}

		/// <summary>
		/// Searched for in the scene on every read.
		/// </summary>
		public LogicRoomManagerBase roomManager { get { return FindObjectOfType<LogicRoomManagerBase>(); } }
		public List<VisitorQuestLogic> quests { get { return gameCore.quests.visitorQuests; } }
		public LogicTrainers trainers { get { return FindObjectOfType<LogicTrainers>(); } }

		public int ActualQuestsCount()
		{
			// Counts quests whose timer is cleared, that is, quests whose visitor has arrived.
			return quests.Count(q => !q.timer.HasValue);
		}

		public VisitorQuestLogic GetVisitorQuest(int visitorId)
		{
			return gameCore.quests.GetVisitorQuest(visitorId);
		}
	}
}

using UnityEngine;
using Logic.Quests.Juicer;
using Logic.Quests.Visitor;
using Presentation.Providers;
using Presentation.Quests;

namespace Presentation.Facades
{
	[BridgeBinder.BindBridgeInterface(typeof(VisitorQuestsManager))]
	public class PresentationQuests : MonoBehaviour, IQuestsInteractionProvider
	{
		private VisitorQuestsManager logic;
		private PresentationQuestsVisitor visitorQuests;

		public ICharacterInteractionProvider characterInteractionProvider { get { return GetComponent<ICharacterInteractionProvider>(); } }
		public IEquipmentInteractionProvider equipmentInteractionProvider { get { return GetComponent<IEquipmentInteractionProvider>(); } }

		public bool isTutorialRunning { get { return logic.isTutorialRunning; } }

		[BridgeBinder.BindBridgeSubscribe]
		private void Subscribe(VisitorQuestsManager logic)
		{
			this.logic = logic;
		}

		private void Start()
		{
			visitorQuests = new PresentationQuestsVisitor(logic, this);
			visitorQuests.SelectVisitorById += id => characterInteractionProvider.SelectCharacter(id);
		}

		private void OnDestroy()
		{
			if (visitorQuests != null)
				visitorQuests.OnDestroy();
		}

		public VisitorQuestLogic GetVisitorQuest(int id)
		{
			return logic.GetVisitorQuest(id);
		}

		public JuiceQuestLogic GetJuiceQuest(int id)
		{
			return logic.GetJuiceQuest(id);
		}
	}
}

using UnityEngine;
using Presentation.Providers;

namespace Presentation.Facades
{
	[BridgeBinder.BindBridgeInterface(typeof(Logic.Quests.Visitor.VisitorQuestsManager))]
	public class PresentationQuests : MonoBehaviour
	{
		public ICharacterInteractionProvider characterInteractionProvider { get { throw new System.NotImplementedException(); } }
		public IEquipmentInteractionProvider equipmentInteractionProvider { get { throw new System.NotImplementedException(); } }
	}
}

using UnityEngine;
using Presentation.Providers;

namespace Presentation.Facades
{
	public class PresentationQuests : MonoBehaviour
	{
		public ICharacterInteractionProvider characterInteractionProvider { get { throw new System.NotImplementedException(); } }
		public IEquipmentInteractionProvider equipmentInteractionProvider { get { throw new System.NotImplementedException(); } }
	}
}

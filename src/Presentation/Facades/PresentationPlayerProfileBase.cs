using UnityEngine;
using Logic.PlayerProfile.Facade;

namespace Presentation.Facades
{
	[BridgeBinder.BindBridgeInterface(typeof(LogicPlayerProfile))]
	public class PresentationPlayerProfileBase : MonoBehaviour
	{
		public void OnStorageUpdated(int countTotal, int capacity, float capacityRatio, bool haveNew)
		{
			throw new System.NotImplementedException();
		}
	}
}

using UnityEngine;
using Presentation.Providers;
using View.UI;

namespace Presentation.Base
{
	public class BasePresentationFacade<TLogic> : MonoBehaviour
	{
		protected TLogic logic;

		protected GUIRoot gui { get { throw new System.NotImplementedException(); } }
		protected ICharacterInteractionProvider characterInteractionProvider { get { throw new System.NotImplementedException(); } }
	}
}

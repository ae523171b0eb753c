/*
 * Generic presentation base that holds a logic object. The GUI root is read through common, and
 * the interaction provider is fetched from this object on every read.
 */
using UnityEngine;
using Presentation.Providers;
using View.UI;

namespace Presentation.Base
{
	public class BasePresentationFacade<TLogic> : MonoBehaviour
	{
		protected TLogic logic;

		private BasePresentationCommon common;

		protected GUIRoot gui { get { return common.gui; } }
		protected ICharacterInteractionProvider characterInteractionProvider { get { return GetComponent<ICharacterInteractionProvider>(); } }
	}
}

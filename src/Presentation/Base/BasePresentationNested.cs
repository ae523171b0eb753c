using View.UI;

namespace Presentation.Base
{
	public class BasePresentationNested<TLogic, TParent>
	{
		private BasePresentationCommon common;

		// Set by the parent facade when it creates a nested presenter with no constructor of its own.
		protected internal TLogic logic { get; internal set; }
		protected internal TParent parent { get; internal set; }
		protected GUIRoot gui { get { return common.gui; } }

		protected BasePresentationNested()
		{
		}

		protected BasePresentationNested(TLogic logic, TParent parent)
		{
			this.logic = logic;
			this.parent = parent;
		}
	}
}

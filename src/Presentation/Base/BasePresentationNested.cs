using View.UI;

namespace Presentation.Base
{
	public class BasePresentationNested<TLogic, TParent>
	{
		protected TLogic logic { get; private set; }
		protected TParent parent { get; private set; }
		protected GUIRoot gui { get { throw new System.NotImplementedException(); } }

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

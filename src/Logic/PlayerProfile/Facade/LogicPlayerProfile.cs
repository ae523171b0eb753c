using Logic.FacadesBase;
using Presentation.Facades;

namespace Logic.PlayerProfile.Facade
{
	[BridgeBinder.BindBridgeInterface(typeof(PresentationPlayerProfileBase))]
	public class LogicPlayerProfile : BaseLogicFacade
	{
		private PresentationPlayerProfileBase presenter = null;

		public LogicStorage storage { get { throw new System.NotImplementedException(); } }

		[BridgeBinder.BindBridgeSubscribe]
		private void Subscribe(PresentationPlayerProfileBase presenter)
		{
			this.presenter = presenter;
		}
	}
}

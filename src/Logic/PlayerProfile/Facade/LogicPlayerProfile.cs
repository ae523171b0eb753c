/*
 * Passes storage changes and player level-ups to the bound presentation. Awake subscribes to the
 * core's storage and profile, Start sends the storage state once, and OnDestroy unsubscribes if
 * the core still exists.
 */
using Logic.FacadesBase;
using Presentation.Facades;

namespace Logic.PlayerProfile.Facade
{
	[BridgeBinder.BindBridgeInterface(typeof(PresentationPlayerProfileBase))]
	public class LogicPlayerProfile : BaseLogicFacade
	{
		private PresentationPlayerProfileBase presenter = null;

		public LogicStorage storage { get { return gameCore.storage; } }

		[BridgeBinder.BindBridgeSubscribe]
		private void Subscribe(PresentationPlayerProfileBase presenter)
		{
			this.presenter = presenter;
		}

		private void Awake()
		{
			storage.onUpdated += OnStorageUpdated;
			gameCore.playerProfile.onLevelUp += OnLevelUp;
		}

		private void Start()
		{
			// Sends the current storage figures once, so the presenter has them before any change
			// is announced.
			OnStorageUpdated();
		}

		private void OnDestroy()
		{
			// With no core left, the storage and profile can't be reached to unsubscribe.
			if (gameCore != null)
			{
				storage.onUpdated -= OnStorageUpdated;
				gameCore.playerProfile.onLevelUp -= OnLevelUp;
			}
		}

		private void OnLevelUp(int level)
		{
			if (presenter != null)
				presenter.OnLevelUp(level);
		}

		private void OnStorageUpdated()
		{
			if (presenter != null)
				presenter.OnStorageUpdated(storage.countTotal, storage.capacity, storage.capacityRatio, storage.haveNew);
		}
	}
}

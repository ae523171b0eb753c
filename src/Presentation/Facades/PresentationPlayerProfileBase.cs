/*
 * Presents the player profile. Binding creates the storage presenter from the logic's storage, and
 * Start, OnDestroy, level-ups and storage updates are forwarded to it, so Subscribe must run
 * before Start.
 */
using UnityEngine;
using Logic.PlayerProfile.Facade;
using Presentation.Providers;
using View.UI.OverheadUI.Components;

namespace Presentation.Facades
{
	[BridgeBinder.BindBridgeInterface(typeof(LogicPlayerProfile))]
	public class PresentationPlayerProfileBase : MonoBehaviour, IPlayerProfileInteractionProvider
	{
		// The storage room's overhead icon: a click on it opens the storage window.
		[SerializeField]
		public SingleActionIcon.Holder storageOverheadIcon = new SingleActionIcon.Holder();

		private LogicPlayerProfile logic;
		private PresentationStorage storage;

		/// <summary>
		/// Read live from the bound logic's profile.
		/// </summary>
		public int level { get { return logic.playerProfile.level; } }

		[BridgeBinder.BindBridgeSubscribe]
		private void Subscribe(LogicPlayerProfile logic)
		{
			this.logic = logic;
			storage = new PresentationStorage { logic = logic.storage, parent = this };
		}

		private void Start()
		{
			storage.Start();
		}

		private void OnDestroy()
		{
			// Covers the case where binding never happened and no storage presenter exists.
			if (storage != null)
				storage.Destroy();
		}

		public void OnLevelUp(int level)
		{
			storage.OnLevelUp(level);
		}

		public void OnStorageUpdated(int countTotal, int capacity, float capacityRatio, bool haveNew)
		{
			storage.OnStorageUpdated(countTotal, capacity, capacityRatio, haveNew);
		}
	}
}

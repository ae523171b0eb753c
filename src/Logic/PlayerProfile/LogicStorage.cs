/*
 * Keeps resource counts by item id, starting from the item counts in the data table, under a
 * capacity set by the current upgrade index. Adding is clipped to the free room and sets haveNew
 * until the storage window is opened. LogicPlayerProfile listens to onUpdated to refresh the
 * presentation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Analytics;
using Data;
using UnityEngine;

namespace Logic.PlayerProfile
{
	/// <summary>
	/// The club's storage of resources; every change is announced through onUpdated.
	/// </summary>
	public class LogicStorage
	{
		private readonly Logic.Core.IGameCore core;
		private readonly Dictionary<int, int> counts = new Dictionary<int, int>();
		/// <summary>
		/// Index into the data table's upgrades; it starts at 0 and only grows.
		/// </summary>
		private int upgradeIdx;

		public bool haveNew { get; private set; }
		public event Action onUpdated;

		public LogicStorage(Logic.Core.IGameCore core)
		{
			this.core = core;
			foreach (var item in DataTables.instance.storage.items)
				counts[item.id] = item.count;
		}

		private static DataTables.StorageData data { get { return DataTables.instance.storage; } }

		/// <summary>
		/// Summed over all items on every call.
		/// </summary>
		public int countTotal { get { return counts.Values.Sum(); } }
		public int capacity { get { return data.upgrades[upgradeIdx]; } }
		public float capacityRatio { get { return (float)countTotal / capacity; } }
		public string capacityRatioStr { get { return countTotal + "/" + capacity; } }
		/// <summary>
		/// True while a further upgrade entry exists; e.g. 3 entries allow indices 0, 1 and 2.
		/// </summary>
		public bool canUpgrade { get { return upgradeIdx + 1 < data.upgrades.Length; } }
		public bool isAnyTutorialRunning { get { return core.quests.tutorial.isRunning; } }

		public List<StorageItemInfo> allItems
		{
			get
			{
				// Only items with a positive count are listed.
				return data.items.Where(i => GetResourcesCount(i.id) > 0).Select(i => new StorageItemInfo { id = i.id, sprite = new Sprite("item" + i.id), hintTitle = Loc.Get(i.hintTitle), hintDesc = Loc.Get(i.hintDesc) }).ToList();
			}
		}

		public int GetPlatinumCount()
		{
			return core.playerProfile.platinum;
		}

		public int GetResourcesCount(int id)
		{
			int n;
			return counts.TryGetValue(id, out n) ? n : 0;
		}

		public void OnWinStorageOpen()
		{
			haveNew = false;
			onUpdated?.Invoke();
		}

		/// <summary>
		/// Adds as many units as fit; returns false when none fits.
		/// </summary>
		public bool AddResource(int id, int count)
		{
			// Clipped to the free room; e.g. 48 of 50 used with 5 requested adds 2. A zero or
			// negative result returns false and changes nothing.
			count = Math.Min(count, capacity - countTotal);
			if (count <= 0)
				return false;
			counts[id] = GetResourcesCount(id) + count;
			haveNew = true;
			onUpdated?.Invoke();
			return true;
		}

		public void SpendResource(int id, Analytics.MoneyInfo moneyInfo, int count)
		{
			// A short count logs a warning and changes nothing; the caller gets no result back.
			if (GetResourcesCount(id) < count)
			{
				Debug.LogWarningFormat("SpendResource {0}: not enough ({1})", id, moneyInfo != null ? moneyInfo.reason : "");
				return;
			}
			counts[id] -= count;
			onUpdated?.Invoke();
		}

		public bool Upgrade()
		{
			if (!canUpgrade)
				return false;
			upgradeIdx++;
			onUpdated?.Invoke();
			return true;
		}

		public bool IsAvailable()
		{
			// Storage is available only from the data's unlock level on.
			return core.playerProfile.level >= data.unlockLevel;
		}
	}
}

using System.Collections.Generic;
using Core.Analytics;

namespace Logic.PlayerProfile
{
	public class LogicStorage
	{
		public int countTotal { get { throw new System.NotImplementedException(); } }
		public int capacity { get { throw new System.NotImplementedException(); } }
		public float capacityRatio { get { throw new System.NotImplementedException(); } }
		public string capacityRatioStr { get { throw new System.NotImplementedException(); } }
		public bool canUpgrade { get { throw new System.NotImplementedException(); } }
		public bool isAnyTutorialRunning { get { throw new System.NotImplementedException(); } }
		public List<StorageItemInfo> allItems { get { throw new System.NotImplementedException(); } }

		public int GetPlatinumCount()
		{
			throw new System.NotImplementedException();
		}

		public int GetResourcesCount(int id)
		{
			throw new System.NotImplementedException();
		}

		public void OnWinStorageOpen()
		{
			throw new System.NotImplementedException();
		}

		public void SpendResource(int id, Analytics.MoneyInfo moneyInfo, int count)
		{
			throw new System.NotImplementedException();
		}

		public bool IsAvailable()
		{
			throw new System.NotImplementedException();
		}
	}
}

/*
 * Display data for one storage item (id, sprite and localized hint texts), built by
 * LogicStorage.allItems.
 */
using UnityEngine;

namespace Logic.PlayerProfile
{
	public class StorageItemInfo
	{
		public int id { get; set; }
		public Sprite sprite { get; set; }
		public string hintTitle { get; set; }
		public string hintDesc { get; set; }
	}
}

/*
 * Binds the storage logic to the storage window, the HUD storage indicators, the make-juice
 * window's storage getters and an optional overhead icon. Start wires the window callbacks, the
 * delete toggle and the upgrade button. Showing the window subscribes to sportsman events and
 * hiding it unsubscribes, so those events refresh the list only while the window is open.
 * UpdateView draws the list from the tmpItems snapshot, which keeps item order stable while the
 * window is open; deleting an item spends one unit and redraws. OnStorageUpdated feeds the HUD and
 * keeps the last total in wasCount to animate increases.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

using Core.EventSystem;
using Data;
using Data.Person;
using Data.Room;
using Data.Utils;
using Core.Plugins.Globalization;
using Core.Plugins.TextGenerator;
using Core.Plugins.TextHolded;
using Core.Plugins.Tutorial;
using Core.Analytics;

using Data.PlayerProfile;
using View;
using View.Actors;
using View.CameraHelpers;
using View.Rooms;
using View.UI;
using View.UI.Base;
using View.UI.OverheadUI;
using View.UI.OverheadUI.Components;
using View.UI.Playmaker;

using Logic;
using Logic.Rooms;
using Logic.Persons;
using Logic.Persons.Events;
using Logic.Persons.Views;
using Logic.PlayerProfile;
using Logic.Puzzle;
using Logic.Events;

using Presentation.Base;
using Presentation.Extensions;
using Presentation.Facades;

namespace Presentation
{
	public class PresentationStorage : BasePresentationNested<LogicStorage, PresentationPlayerProfileBase>
	{
		public static readonly string storageRoomTag = "StorageRoom";
		
		private static readonly string iconAttachmentObjectName = "icon_attachment";

		/// <summary>
		/// Taken from the parent in Start and possibly null; every use checks it and its icon
		/// first.
		/// </summary>
		private SingleActionIcon.Holder overheadIcon = null;

		private StorageRoomView storageRoomView = null;
		private bool deleteMode = false;
		/// <summary>
		/// Null means the next UpdateView starts a fresh snapshot; hiding the window and toggling
		/// delete mode both reset it.
		/// </summary>
		private List<StorageItemInfo> tmpItems = null;

		public void Start()
		{
			view = gui.storage;
			overheadIcon = parent.storageOverheadIcon;
			UpdateOverheadUI ();

			this.view.OnShow_Callback += OnShowCallback;
			this.view.OnHide_Callback += OnHideCallback;
			this.view.onShowByCityClick += OnShowByCityClick;
			// A second hide handler that clears delete mode and the snapshot.
			this.view.OnHide_Callback += OnHide;
			// Every show redraws through OnTabSwitched; the tab index it passes is not used.
			this.view.OnUpdateContentOnShow_Callback = () => OnTabSwitched(0);
			this.view.genericView.GetComponent<UnityEngine.UI.Toggle>("delete").onValueChanged.AddListener(SwitchDeleteMode);
			// The capacity is read before Upgrade so that the message can show old and new values.
			// The message and redraw happen only when Upgrade returns true.
			this.view.genericView.SetButtonCallback("upgrade", () => { int from = logic.capacity; if (logic.Upgrade()) { OnStorageUpgraded(from, logic.capacity); UpdateView(); } });
			if (overheadIcon != null && overheadIcon.icon != null)
				overheadIcon.icon.GetComponent<SingleActionIcon>().onClick.AddListener(OnOverheadUIClick);

			this.gui.makeJuice.storageInfoGetter = () => {
				return logic.countTotal.ToString () + "/" + logic.capacity.ToString ();
			};
			this.gui.makeJuice.storageCapacityGetter = () => {
				return logic.capacityRatio;
			};
		}

		public void Destroy()
		{
			this.view.OnShow_Callback -= OnShowCallback;
			this.view.OnHide_Callback -= OnHideCallback;
			this.view.onShowByCityClick -= OnShowByCityClick;
		}

		void OnShowByCityClick ()
		{
			if(!logic.isAnyTutorialRunning) {
				view.Show();
			}
		}

		void OnShowCallback ()
		{
			SportsmanTypeChangedEvent.Event += SportsmanTypeChangedEventOnEvent;
			CharacterBirthEvent.Event += CharacterBirthEventOnEvent;
		}

		void OnHideCallback ()
		{
			SportsmanTypeChangedEvent.Event -= SportsmanTypeChangedEventOnEvent;
			CharacterBirthEvent.Event -= CharacterBirthEventOnEvent;
		}

		private void CharacterBirthEventOnEvent(Person person, bool restored, CharacterDestination destination)
		{
			// Restored characters are skipped; only newly born sportsmen trigger a redraw.
			if (person is PersonSportsman && !restored)
				UpdateView();
		}

		private void SportsmanTypeChangedEventOnEvent(PersonSportsman personSportsman, SportsmanType sportsmanType)
		{
			UpdateView();
		}

		private string GetStorageRatio()
		{
			return logic.countTotal.ToString () + "/" + logic.capacity.ToString ();
		}


		public void OnStorageUpdated(int countTotal, int capacity, float capacityRatio, bool haveNew) {
			if (storageRoomView != null)
				storageRoomView.OnStorageUpdated(capacityRatio);

			gui.hud.SetStorageNewItems (haveNew);
			gui.hud.storageProgress = capacityRatio;
			gui.hud.storageItemsTxt = GetStorageRatio ();

			// The counter animates only upward and only after a first update. With wasCount 10 and
			// countTotal 15, the text runs 10/cap to 15/cap over one second. A drop keeps the text
			// set just above.
			if (wasCount != -1 && wasCount != countTotal && wasCount < countTotal) {
				LeanTween.value (wasCount, countTotal, 1f).setOnUpdate ((float a) => {
					gui.hud.storageItemsTxt = ((int) a).ToString() + "/" + capacity.ToString();
				});
			}

			// The platinum count is refreshed on every storage update.
			gui.hud.SetPlatinum (logic.GetPlatinumCount());

			// Kept for the next call's comparison, including after decreases.
			wasCount = countTotal;
		}

		public void OnStorageUpgraded(int from, int to) {
			gui.confirmWnd.OnCustom (Loc.Get ("storageUpgradedHeader"), Loc.Get ("storageUpgradedMessage", from, to), null, false);
		}

		public void OnLevelUp(int level) {
			UpdateOverheadUI ();
		}

		/// <summary>
		/// -1 means no storage update has arrived yet, so the first update never animates.
		/// </summary>
		int wasCount = -1;
		private StorageView view;
		private void OnTabSwitched (int tabindex)
		{
			UpdateView();
		}

		private void OnHide()
		{
			deleteMode = false;
			tmpItems = null;
		}
		
		/// <summary>
		/// tmpItems keeps the order the window opened with; items new since then join its end.
		/// Items whose count reached zero are removed one per pass until the snapshot is as long
		/// as the current list.
		/// </summary>
		private void UpdateView()
		{
			List<StorageItemInfo> filteredList = logic.allItems;
			if (tmpItems == null)
			{
				// On the first pass the snapshot is the list the logic returned.
				tmpItems = filteredList;
			}
			else
			{
				// New items are matched by id and appended, so existing rows keep their positions.
				tmpItems.AddRange(filteredList.Where(i => !tmpItems.Exists(t => t.id == i.id)).ToList());
				while (tmpItems.Count != filteredList.Count)
				{
					foreach (var item in tmpItems)
					{
						if (logic.GetResourcesCount(item.id) == 0)
						{
							tmpItems.Remove(item);
							// The break is required, because removing from a list while a foreach
							// is enumerating it makes the enumerator throw.
							break;
						}
					}
				}
			}

			filteredList = tmpItems;
			
			// View rows are indexed by position in the snapshot.
			view.UpdateItemsCount(filteredList.Count);
			List<StorageViewItem> viewItems = view.items;
		
			view.capacityRatioStr = logic.capacityRatioStr;
			view.capacityRatio = logic.capacityRatio;

			view.genericView.SetActive("upgrade",logic.canUpgrade);
			view.genericView.SetToggelOn("delete",deleteMode);
			for (int i = 0; i < filteredList.Count; ++i)
			{
				StorageItemInfo itemInfo = filteredList[i];

				StorageViewItem viewItem = viewItems[i];

				UIGenericView genericView = viewItems[i].genericView;
				viewItem.idx = i;
				genericView.SetSprite ("icon", itemInfo.sprite);
				genericView.SetText("count", "x" + logic.GetResourcesCount(itemInfo.id));
				genericView.SetActive ("delete", deleteMode);
				// The row index is read when the button is clicked and is then looked up in
				// tmpItems by DeleteItem.
				genericView.SetButtonCallback ("delete", () => {
					DeleteItem(viewItem.idx);
				});
				viewItem.hint.title = itemInfo.hintTitle;
				viewItem.hint.desc = itemInfo.hintDesc;
			}

			// Each redraw tells the logic the window was opened and clears the HUD new-items
			// badge.
			logic.OnWinStorageOpen();
			gui.hud.SetStorageNewItems(false);
		}

		private void SwitchDeleteMode(bool value)
		{
			deleteMode = value;
			tmpItems = null;
			UpdateView();
		}

		private void DeleteItem(int idx)
		{
			List<StorageItemInfo> filteredList = tmpItems;
			if (idx >= filteredList.Count)
			{
				Debug.LogError("PresentationStorage:DeleteItem wrong idx");
				return;
			}
			StorageItemInfo itemInfo = filteredList[idx];
			// Spends a single unit and records the deletion for analytics. The item stays in the
			// snapshot until its count reaches zero.
			logic.SpendResource(itemInfo.id, new Analytics.MoneyInfo("Delete from storage", itemInfo.id.ToString()), 1);

			UpdateView();
		}

		private void UpdateOverheadUI() {
			if (overheadIcon != null && overheadIcon.icon != null) {
				// Visibility follows the logic's availability; it is rechecked at Start and on
				// each level-up.
				overheadIcon.icon.visible = logic.IsAvailable ();
			}
		}

		private void OnOverheadUIClick()
		{
			view.Show ();
		}
	}
}

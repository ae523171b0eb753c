/*
 * Reaches HUD elements by alias through the generic view and wires the HUD buttons once in Awake.
 * Part reuses an existing child and sets the active state only of a child it has to make, so
 * personPanel, skipPanel and the exercise selector start hidden while btnTrainers and
 * sportsmanPanel start shown. The storage and quest counters are write-only properties that push
 * text or slider values into their aliased children.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using View.UI.Base;

namespace View.UI.HUD
{
	/// <summary>
	/// The HUD: each panel is the child of that name, made with its component when missing; the
	/// person panel, the skip panel and the exercise selector are made hidden.
	/// </summary>
	public class HUDView : UIGenericMonoBehaviour
	{
		public Action OnShowTrainers { get; set; }
		public HUDFeatureEnabler enablerTrainers { get { return Part<HUDFeatureEnabler>("btnTrainers", true); } }
		public HUDPersonPanel personPanel { get { return Part<HUDPersonPanel>("personPanel", false); } }
		public HUDSportsmanPanel sportsmanPanel { get { return Part<HUDSportsmanPanel>("sportsmanPanel", true); } }
		public HUDSkipPanel skipPanel { get { return Part<HUDSkipPanel>("skipPanel", false); } }
		public HUDExerciseSelectorPanel exerciseSelectorPanel { get { return Part<HUDExerciseSelectorPanel>("exerciseSelector", false); } }
		public Button btnStyle { get { return genericView.GetComponent<Button>("btnStyle"); } }
		public float storageProgress { set { genericView.SetSliderValue("storage/progress", value); } }
		public string storageItemsTxt { set { genericView.SetText("storage/items", value); } }
		public string visitorQuestsCount { set { genericView.SetText("visitorQuests/count", value); } }

		void Awake()
		{
			// OnShowTrainers is read at click time, so it may be set after Awake.
			genericView.SetButtonCallback("btnTrainers", () => {
				if (OnShowTrainers != null)
					OnShowTrainers();
			});
			// Without a GUIRoot above the HUD, the HQ, quest and storage buttons get no handlers.
			GUIRoot root = GetComponentInParent<GUIRoot>();
			if (root == null)
				return;
			// Reading root.hq, root.visitorQuests and root.storage makes those windows hidden if
			// they are missing.
			genericView.SetButtonCallback("btnHQ", root.hq.Show);
			genericView.SetButtonCallback("visitorQuests", root.visitorQuests.Show);
			genericView.SetButtonCallback("storage", root.storage.ShowByCityClick);
		}

		public void SetStorageNewItems(bool haveNew)
		{
			genericView.SetActive("storage/new", haveNew);
		}

		public void SetPlatinum(int count)
		{
			genericView.SetText("platinum", count.ToString());
		}

		/// <summary>
		/// The person panel comes to the front of the HUD.
		/// </summary>
		public void OnPersonSelection()
		{
			personPanel.transform.SetAsLastSibling();
		}

		T Part<T>(string alias, bool active) where T : Component
		{
			// The silent lookup answers null instead of making the child, which tells a new child
			// from an existing one whose active state must stay as it is.
			Transform t = genericView.GetTransform(alias, true);
			if (t == null)
			{
				t = genericView.GetTransform(alias, false);
				t.gameObject.SetActive(active);
			}
			return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
		}
	}
}

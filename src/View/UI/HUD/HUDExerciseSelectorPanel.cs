using System;
using System.Collections.Generic;
using UnityEngine.UI;
using View.UI.Base;

namespace View.UI.HUD
{
	/// <summary>
	/// Offers the exercises set by SetExercises as the buttons "exercises/exerciseN" (tier and icon);
	/// a click hands the exercise id to onExerciseSelected. The buttons work only in active mode.
	/// </summary>
	public class HUDExerciseSelectorPanel : UIGenericMonoBehaviour
	{
		public Action<int> onExerciseSelected;

		int count;
		bool activeMode;

		public void SetExercises(IEnumerable<Data.Exercise> exercises)
		{
			int i = 0;
			foreach (Data.Exercise exercise in exercises)
			{
				string alias = "exercises/exercise" + i++;
				int id = exercise.id;
				genericView.SetActive(alias, true);
				genericView.SetText(alias + "/tier", exercise.tier.ToString());
				genericView.SetSprite(alias + "/icon", new UnityEngine.Sprite("exercise_" + exercise.icon));
				genericView.SetButtonCallback(alias, () => {
					if (onExerciseSelected != null)
						onExerciseSelected(id);
				});
			}
			for (int j = i; j < count; j++)
				genericView.SetActive("exercises/exercise" + j, false);
			count = i;
			UpdateButtons();
		}

		public void SetActiveMode(bool active)
		{
			activeMode = active;
			gameObject.SetActive(true);
			UpdateButtons();
		}

		void UpdateButtons()
		{
			for (int i = 0; i < count; i++)
				genericView.GetComponent<Button>("exercises/exercise" + i).interactable = activeMode;
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}

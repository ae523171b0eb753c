using System;

namespace Logic.Quests.Tutorial
{
	/// <summary>
	/// The tutorial overlay as the presentation offers it to the tutorial sequences.
	/// </summary>
	public interface ITutorialPresenter
	{
		void ShowMessage(string text, int personId, Action onHide);
	}
}

/*
 * An enum of window kinds, ending in None.
 */
namespace View.UI
{
	public enum WindowTypes
	{
		PopUp,
		HQ,
		TrainersInfoView,
		Window,
		None
	}
}

/*
 * Drives the style window: each time it is shown, it pulls club style, expansion and decor figures
 * from the bound logic and pushes them into the view. It also routes the window's two action
 * buttons either to the decor shop or to starting a club expansion. The logic reference arrives
 * through the bridge subscribe method, so UpdateView depends on that having run before the window
 * is first shown. The HUD style button is hooked up in Awake and opens the window.
 */
using Data.Person;
using Data.Room;
using Logic.Blackboard;
using Logic.Facades;
using Logic.Quests.Visitor;
using Logic.Quests.Style;
using Presentation.Base;
using UnityEngine;
using View.UI;
using Logic.Events;
using Core.EventSystem;
using Logic.Rooms;

using Presentation.Quests;

namespace Presentation.Facades
{
	[AddComponentMenu("Kingdom/Presentation/Facades/Style Window")]
	[DisallowMultipleComponent]
	[BridgeBinder.BindBridgeInterface(typeof(StyleWindowLogic))]
    public class StyleWindowPresenter : BasePresentationFacade<StyleWindowLogic>
	{
		private View.UI.StyleWindowView		view
		{
		    get { return gui.styleWindow; }
		}
		
		/// <summary>
		/// Called by the bridge binder with the logic instance; it stores it in the inherited logic
		/// field that every query in UpdateView reads.
		/// </summary>
		[BridgeBinder.BindBridgeSubscribe]
		private void Subscribe(StyleWindowLogic logic)
		{
			this.logic = logic;
		}

		private void Awake()
		{	
			// Two show listeners: the first refreshes all figures, and the second deselects the
			// currently selected character, if there is one, when the window opens.
			view.OnShowHandler.AddListener (UpdateView);
			view.OnShowHandler.AddListener (delegate {
				// The provider is looked up on this same GameObject, and the next line uses it
				// without a null check.
				Presentation.Providers.ICharacterInteractionProvider interactionProvider = GetComponent<Providers.ICharacterInteractionProvider>();
				int selectedPersonId = interactionProvider.selectedCharacterId;
				if(selectedPersonId != PersonData.InvalidId)
					interactionProvider.DeselectCharacter(selectedPersonId);
			});
			view.onBuyDecorPress  += ShowDecor;
			view.onGymExpandPress += ShowExpand;
			
			gui.hud.btnStyle.onClick.AddListener(delegate {
				view.Show();
			});
		}
		
		private void UpdateView()
		{
			string clubName = logic.GetClubRoomName();
			RoomCapacity capacity = logic.GetRoomCapacity();
			// The style level comes from total points, while the level bar shows normal points
			// against the normal maximum for the club.
			int totalStyle  = capacity.GetTotalStylePoints(clubName);
			int normalStyle = capacity.GetNormalStylePoints(clubName);
			int maxNormalStyleForLevel = capacity.GetNormalStylePointsMax(clubName);
			int	styleLevel  = capacity.GetStyleLevel(totalStyle);
			view.SetStyleLevelData(styleLevel, normalStyle, maxNormalStyleForLevel);

			int clubSize = logic.GetClubSize();
			int gymSizePoints = logic.GetGymSizeStylePoints();
			view.SetStyleExpandData(clubSize, gymSizePoints);
			
			int decorsCount = logic.GetDecorsCount();
			int decorsStyle = logic.GetDecorsStyle();
			view.SetDecorStylePoints(decorsCount, decorsStyle);
		}
		
		private void ShowDecor()
		{
			// Closes the style window first, then opens the shop panel and switches the shop to
			// its decor section.
			view.Hide();

			gui.shopUltimate.Show();
			PresentationUltimateShop ultimateShop = GetComponent<PresentationUltimateShop>();
			ultimateShop.ShowDecor();
		}
		
		private void ShowExpand()
		{
			view.Hide();

			Presentation.Providers.IClubInteractionProvider clubInteractionProvider = GetComponent<Presentation.Providers.IClubInteractionProvider>();
			// The expansion is started on the room of type Club, found through the club
			// interaction provider on this GameObject.
			clubInteractionProvider.GetRoomOfType(RoomType.Club).StartExpand();
		}
	}
}

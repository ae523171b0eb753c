/*
 * Declares the narrow interfaces through which presentation and view code reach each other's
 * objects, mostly by integer id: characters, equipment, the club's rooms, quests and the player's
 * profile.
 */
using System;
using UnityEngine.EventSystems;
using Data.Estate.Info;
using Data.Person;
using Data.Person.Info;
using Data.Room;
using Logic.Quests.Juicer;
using Logic.Quests.Visitor;
using View.Actors;
using View.Rooms;

namespace Presentation.Providers
{
	/// <summary>
	/// PresentationQuests fetches this from its own GameObject and calls SelectCharacter when a
	/// quest view asks for a visitor.
	/// </summary>
	public interface ICharacterInteractionProvider
	{
		int selectedCharacterId { get; }
		event Action<IPersonInfo, bool> onCharacterSelected;
		event Action<IPersonInfo> onCharacterDeselected;
		CharacterPortrait GetPortrait(int id);
		CharacterPortrait GetPortrait(PersonAppearance appearance, string portraitPolicyName);
		ICharacterActor GetCharacterActor(int id);
		bool SelectCharacter(int id);
		void DeselectCharacter(int id);
		void KickVisitor(int id);
	}

	public interface IEquipmentInteractionProvider
	{
		int selectedEquipmentId { get; }
		event Action<int, IEquipmentInfo> onEquipmentSelected;
		event Action<int> onEquipmentDeselected;
		IEquipmentActor GetEquipmentActor(int id);
	}

	public interface IClubInteractionProvider
	{
		IRoomView activeRoom { get; }
		event Action<PointerEventData, string> onFloorPointerClick;
		IRoomView GetRoomOfType(RoomType roomType);
	}

	/// <summary>
	/// PresentationQuests implements this by forwarding each member to its VisitorQuestsManager.
	/// </summary>
	public interface IQuestsInteractionProvider
	{
		bool isTutorialRunning { get; }
		VisitorQuestLogic GetVisitorQuest(int id);
		JuiceQuestLogic GetJuiceQuest(int id);
	}

	public interface IPlayerProfileInteractionProvider
	{
		int level { get; }
	}
}

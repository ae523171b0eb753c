/*
 * Builds the view side of the club room when Start runs. It finds the scene's room view, relays
 * floor clicks and expansion starts, and spawns one equipment actor per logic equipment item at
 * its placement. Equipment actors are kept by id. A click on one either selects the item's current
 * user through the character provider or toggles equipment selection, raising the select and
 * deselect events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Data.Estate;
using Data.Estate.Info;
using Data.Room;
using Logic.Estate;
using Logic.Rooms.Facade;
using Presentation.Providers;
using View.Actors;
using View.Rooms;

namespace Presentation.Facades
{
	/// <summary>
	/// The club room of the scene: hands on its floor clicks, and creates and selects its equipment actors.
	/// </summary>
	[BridgeBinder.BindBridgeInterface(typeof(LogicRoomManagerBase))]
	public class PresentationClub : MonoBehaviour, IClubInteractionProvider, IEquipmentInteractionProvider
	{
		[SerializeField]
		protected GameObject equipmentPrefab;

		private LogicRoomManagerBase logic;
		private IRoomView room;
		private readonly Dictionary<int, IEquipmentActor> equipment = new Dictionary<int, IEquipmentActor>();

		public event Action<PointerEventData, string> onFloorPointerClick;
		public event Action<int, IEquipmentInfo> onEquipmentSelected;
		public event Action<int> onEquipmentDeselected;

		public int selectedEquipmentId { get; private set; } = EquipmentData.InvalidId;

		public IRoomView activeRoom
		{
			get
			{
				// Scans every MonoBehaviour in the scene and caches the first IRoomView. With none
				// found it returns null and scans again on the next read.
				if (room == null)
				{
					foreach (MonoBehaviour component in FindObjectsOfType<MonoBehaviour>())
						if (component is IRoomView)
							return room = (IRoomView)component;
				}
				return room;
			}
		}

		[BridgeBinder.BindBridgeSubscribe]
		private void Subscribe(LogicRoomManagerBase logic)
		{
			this.logic = logic;
		}

		private void Start()
		{
			IRoomView club = activeRoom;
			// With no room view, nothing is wired or spawned.
			if (club == null)
				return;

			club.roomObject.GetComponent<RoomView>().onFloorPointerClick += (eventData, roomName) => {
				if (onFloorPointerClick != null)
					onFloorPointerClick(eventData, roomName);
			};
			// Any expansion started on the view expands the club.
			club.roomObject.GetComponent<RoomView>().onStartExpand += roomName => logic.ExpandRoom(RoomType.Club);

			foreach (Equipment item in logic.GetEquipment(RoomType.Club))
			{
				int id = item.id;
				GameObject equipmentObject = Instantiate(equipmentPrefab, club.roomObject.transform);
				// Cell x and y map to local x and z, and heading counts quarter turns, so heading
				// 3 gives 270 degrees.
				equipmentObject.transform.localPosition = new Vector3(item.placement.position.x, 0.0f, item.placement.position.y);
				equipmentObject.transform.localRotation = Quaternion.Euler(0.0f, item.placement.heading * 90.0f, 0.0f);
				equipmentObject.SetActive(true);
				IEquipmentActor actor = equipmentObject.GetComponent<IEquipmentActor>();
				actor.Init(item);
				var equipmentActor = equipmentObject.GetComponent<EquipmentActor>();
				equipmentActor.id = id;
				// The handler captures item, so each click sees the item's current user.
				equipmentActor.onPointerClick.AddListener((equipmentId, eventData) => OnEquipmentClick(item));
				equipment[id] = actor;
			}
		}

		public IRoomView GetRoomOfType(RoomType roomType)
		{
			return activeRoom;
		}

		public IEquipmentActor GetEquipmentActor(int id)
		{
			IEquipmentActor actor;
			return equipment.TryGetValue(id, out actor) ? actor : null;
		}

		/// <summary>
		/// A click on equipment in use (or on its user, whose clicks it receives) selects the user.
		/// </summary>
		private void OnEquipmentClick(Equipment item)
		{
			if (item.user != null)
				GetComponent<ICharacterInteractionProvider>().SelectCharacter(item.user.id);
			else
				SelectEquipment(item.id);
		}

		/// <summary>
		/// Works as a toggle. Clicking the selected id only deselects it, and clicking another id
		/// deselects the previous one first: with 4 selected, a click on 7 raises deselect 4, then
		/// select 7. The id must be one spawned in Start.
		/// </summary>
		private void SelectEquipment(int id)
		{
			int previousId = selectedEquipmentId;
			if (previousId != EquipmentData.InvalidId)
			{
				selectedEquipmentId = EquipmentData.InvalidId;
				if (onEquipmentDeselected != null)
					onEquipmentDeselected(previousId);
			}
			if (previousId != id)
			{
				selectedEquipmentId = id;
				if (onEquipmentSelected != null)
					onEquipmentSelected(id, equipment[id].equipmentInfo);
			}
		}
	}
}

using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace View.Rooms
{
	/// <summary>
	/// A room of the scene: its object is the room, its local x and z are the room cells; a click on it
	/// is a floor click.
	/// </summary>
	public class RoomView : MonoBehaviour, IRoomView, IPointerClickHandler
	{
		[SerializeField]
		protected string roomName = "club";

		RoomConductor conductor;

		public event Action<PointerEventData, string> onFloorPointerClick;
		public event Action<string> onStartExpand;

		public RoomConductor roomConductor
		{
			get
			{
				if (conductor == null)
					conductor = new RoomConductor { roomObject = gameObject, coordsMapper = new RoomCoordsMapper(), roomSetupDataInfo = new RoomSetupDataInfo { name = roomName } };
				return conductor;
			}
		}

		public GameObject roomObject { get { return gameObject; } }

		public void StartExpand()
		{
			Debug.Log("Room '" + roomName + "' starts expanding.");
			if (onStartExpand != null)
				onStartExpand(roomName);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (onFloorPointerClick != null)
				onFloorPointerClick(eventData, roomName);
		}
	}
}

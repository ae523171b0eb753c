/*
 * Contract for a room's view: its conductor and GameObject, and a call that starts its expansion.
 */
using UnityEngine;

namespace View.Rooms
{
	public interface IRoomView
	{
		RoomConductor roomConductor { get; }
		GameObject roomObject { get; }
		void StartExpand();
	}
}

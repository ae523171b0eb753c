/*
 * Exposes LogicRoomManagerBase unchanged as a menu-addable Unity component, one per GameObject.
 */
using UnityEngine;


namespace Logic.Rooms.Facade
{
    [AddComponentMenu("Kingdom/Logic/Rooms/Facade/Logic Room Manager Demo")]
    [DisallowMultipleComponent]
    public class LogicRoomManagerDemo : LogicRoomManagerBase
    {
    }
}

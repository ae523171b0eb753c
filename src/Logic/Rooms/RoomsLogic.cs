/*
 * Holds the club room's state, built once from the club table. The constructor copies the name,
 * size and equipment placements, then wires capacity to read style and size points live. Expand is
 * the only mutator after that.
 */
using System.Collections.Generic;
using System.Linq;
using Data;
using Data.Room;
using Logic.Estate;

namespace Logic.Rooms
{
	/// <summary>
	/// The club room: its name, size, equipment and style capacity, from the tables; each expansion
	/// grows its size, its size style points and its sportsmen places by one step.
	/// </summary>
	public class RoomsLogic
	{
		public string clubName { get; private set; }
		public RoomCoordinates clubSize { get; private set; }
		public List<Equipment> equipment { get; } = new List<Equipment>();
		public RoomCapacity capacity { get; private set; }
		public int expansions { get; private set; }
		/// <summary>
		/// Grows linearly with expansions: a base of 10, a step of 5 and two expansions give 20.
		/// </summary>
		public int sizePoints { get { return DataTables.instance.club.sizePoints + expansions * DataTables.instance.club.expandSizePoints; } }
		public int sportsmenMax { get { return DataTables.instance.club.sportsmenMax + expansions * DataTables.instance.club.expandSportsmen; } }

		public RoomsLogic()
		{
			var club = DataTables.instance.club;
			clubName = club.name;
			clubSize = new RoomCoordinates(club.width, club.height);
			foreach (var e in club.equipment)
				equipment.Add(new Equipment
				{
					id = e.id,
					estateType = DataTables.instance.GetEstateType(e.estateType),
					placement = new EquipmentPlacement { heading = e.heading, position = new RoomCoordinates(e.x, e.y) }
				});
			// Both callbacks read state at call time, so later expansions show up. Rooms other
			// than the club have no style.
			capacity = new RoomCapacity(room => room == clubName ? equipment.Sum(e => e.estateType.style) : 0, room => sizePoints);
		}

		public void Expand()
		{
			expansions++;
			int cells = DataTables.instance.club.expandCells;
			// Both sides grow by the same step: 8×6 with a step of 2 becomes 10×8.
			clubSize = new RoomCoordinates(clubSize.x + cells, clubSize.y + cells);
		}

		public bool Contains(RoomCoordinates cell)
		{
			// Half-open bounds: in a 10×8 room, x runs 0..9 and y runs 0..7.
			return cell.x >= 0 && cell.y >= 0 && cell.x < clubSize.x && cell.y < clubSize.y;
		}
	}
}

/*
 * Places four edge markers around equipment being moved and shows only those on sides it can still
 * move toward. UpdateSize rotates the marker root and sets each marker at half the footprint.
 * UpdateState hides markers at the room boundary and on the axis a wall mount rules out. Any
 * marker field may be left null.
 */
using UnityEngine;


using Data.Room;

namespace View.Actors.Helpers {
	[DisallowMultipleComponent]
	[ExecuteInEditMode]
	[AddComponentMenu("Kingdom/View/Equipment Movement Marker")]
	public class EquipmentMovementMarker : MonoBehaviour {

		public GameObject	minXMarker;
		public GameObject	maxXMarker;

		public GameObject	minYMarker;
		public GameObject	maxYMarker;



		public void UpdateSize(Vector2 size, int heading, float additionalRotation) {
			// The heading counts quarter turns, applied negatively about Y together with the extra
			// angle; for example, heading 1 with 10 extra gives -100 degrees.
			transform.localRotation = Quaternion.Euler(0.0f, -heading * 90.0f - additionalRotation, 0.0f);

			// A near-zero size leaves the markers where they were. Example: size (2,4) puts the X
			// markers at x plus or minus 1 and the Y markers at z plus or minus 2.
			if (size.sqrMagnitude > Mathf.Epsilon) {
				Vector2 halfSize = size * 0.5f;

				if (minXMarker != null) {
					minXMarker.transform.localPosition = new Vector3(-halfSize.x, 0.0f, 0.0f);
				}
				if (minYMarker != null) {
					minYMarker.transform.localPosition = new Vector3(0f, 0f, -halfSize.y);
				}
				if (maxXMarker != null) {
					maxXMarker.transform.localPosition = new Vector3(halfSize.x, 0.0f, 0.0f);
				}
				if (maxYMarker != null) {
					maxYMarker.transform.localPosition = new Vector3(0f, 0f, halfSize.y);
				}
			}
		}

		public void UpdateState(EquipmentPlacement placement, RoomCoordinates size, RoomCoordinates roomSize, bool wallMounted) {

			var oHeading = placement.heading;
			var oSize = size.GetOrientedSize (oHeading);

			// A wall-mounted item at heading 1 or 3 loses its X markers, and at heading 0 or 2
			// loses its Y markers, so it shows markers along one axis at most.
			if (wallMounted && (oHeading == 1 || oHeading == 3)) {
				if (minXMarker != null) minXMarker.SetActive (false);
				if (maxXMarker != null) maxXMarker.SetActive (false);
			} else {
				bool hasMinX = placement.position.x > 0;
				if (minXMarker != null && minXMarker.activeSelf != hasMinX) minXMarker.SetActive (hasMinX);

				// Example: x 3, oriented width 2 and room width 6 gives 5 < 6, so the marker
				// shows; at x 4 the edge reaches 6 and it hides.
				bool hasMaxX = (placement.position.x + oSize.x) < roomSize.x;
				if (maxXMarker != null && maxXMarker.activeSelf != hasMaxX ) maxXMarker.SetActive (hasMaxX);
			}

			if (wallMounted) {
				if (oHeading == 0 || oHeading == 2) {
					if (minYMarker != null) minYMarker.SetActive (false);
					if (maxYMarker != null) maxYMarker.SetActive (false);
					return;
				}
			} 

			bool hasMinY = placement.position.y > 0;
			if (minYMarker != null && minYMarker.activeSelf != hasMinY) minYMarker.SetActive (hasMinY);

			bool hasMaxY = (placement.position.y + oSize.y) < roomSize.y;
			if (maxYMarker != null && maxYMarker.activeSelf != hasMaxY ) maxYMarker.SetActive (hasMaxY);
	
		}
	}
}

using UnityEngine;

namespace View.Rooms
{
	/// <summary>
	/// The storage room's fill marker: the "fill" child is scaled in height by the capacity ratio.
	/// </summary>
	public class StorageRoomView : MonoBehaviour
	{
		public void OnStorageUpdated(float capacityRatio)
		{
			Transform fill = transform.Find("fill");
			if (fill != null)
				fill.localScale = new Vector3(1.0f, Mathf.Clamp01(capacityRatio), 1.0f);
		}
	}
}

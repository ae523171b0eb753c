/*
 * Contract for an object that supplies a world position, with switches for updating and enabling
 * it.
 */
using UnityEngine;

namespace View.UI.OverheadUI
{
	public interface IWorldPositionProvider
	{
		Vector3 GetWorldPosition();
		bool allowUpdate { get; set; }
		bool enabled { get; set; }
	}
}

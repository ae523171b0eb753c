/*
 * Looks up the GUI root once through FindComponent and caches it in this struct, and moves the
 * main camera's controller to a position's x and z. Without a main camera or controller,
 * onComplete is never called.
 */
using System;
using Chronos;
using UnityEngine;
using View.UI;

namespace Presentation.Base
{
	public struct BasePresentationCommon
	{
		GUIRoot _gui;
		public GUIRoot gui { get { return GetGUI(); } }

		GUIRoot GetGUI()
		{
			if (_gui != null)
				return _gui;
            
			_gui = GameObjectExtension.FindComponent<GUIRoot> ("_GUIRoot");
            
			return _gui;
		}
		
		public void TransitionCameraTo(Vector3 position, System.Action<bool> onComplete)
		{
			Camera cam = Camera.main;
			if (cam != null)
			{
				var cc = cam.GetComponent<View.CameraHelpers.CameraController>();
	            if (cc != null)
	            {
	                cc.AutoMoveTo(position.x, position.z, onComplete);
	            }
			}
		}
	}
}

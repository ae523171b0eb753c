/*
 * Maps raw KeyCode input to inspector-wired UnityEvents for the held, pressed and released states,
 * matching any of the listed keys. Start disables the component when every key is None, the list
 * is empty, or no event is set.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace View.Actions
{
	[AddComponentMenu("Kingdom/View/Actions/Key Input Handler")]
	public class KeyInputHandler : MonoBehaviour
	{
		public KeyCode[] keyCodes;
		
		public UnityEvent onKeyHeld;
		public UnityEvent onKeyDown;
		public UnityEvent onKeyUp;

		private void Start()
		{
			if (	!IsKeyListValid()
				||	(	onKeyHeld	== null
					&&	onKeyDown	== null
					&&	onKeyUp		== null
				)
			)
			{
				this.enabled = false;
			}
		}

		/// <summary>
		/// Each event fires at most once per frame, however many listed keys match, and on the
		/// press frame both down and held can fire.
		/// </summary>
		private void Update()
		{	
			if (keyCodes != null && keyCodes.Length > 0)
			{
				if (onKeyHeld != null)
				{
					for (int keyIndex = 0; keyIndex < keyCodes.Length; ++keyIndex)
					{
						if (Input.GetKey(keyCodes[keyIndex]))
						{
							onKeyHeld.Invoke();
							break;
						}
					}
				}
				
				if (onKeyDown != null)
				{
					for (int keyIndex = 0; keyIndex < keyCodes.Length; ++keyIndex)
					{
						if (Input.GetKeyDown(keyCodes[keyIndex]))
						{
							onKeyDown.Invoke();
							break;
						}
					}
				}

				if (onKeyUp != null)
				{
					for (int keyIndex = 0; keyIndex < keyCodes.Length; ++keyIndex)
					{
						if (Input.GetKeyUp(keyCodes[keyIndex]))
						{
							onKeyUp.Invoke();
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// None entries count as unset, so a list of only None fails; in a mixed list, None entries
		/// are still passed to Input each frame.
		/// </summary>
		private bool IsKeyListValid()
		{
			return	(	keyCodes != null
					&&	keyCodes.Length > 0
					&&	Array.Exists(keyCodes, i => i != KeyCode.None)
				);
		}
	}
}

/*
 * Turns Unity virtual-button input into inspector-wired UnityEvents for the held, pressed and
 * released states, matching any of the listed button names each frame. Start disables the
 * component when no usable name is listed or when all three events are null, so Update only runs
 * for a configured handler.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace View.Actions
{
	[AddComponentMenu("Kingdom/View/Actions/Button Input Handler")]
	public class ButtonInputHandler : MonoBehaviour
	{
		[InspectorHelpers.ReorderableList]
		[Tooltip("Virtual button names to handle. See Input module for details.")]
		public string[] buttonNames;

		public UnityEvent onButtonHeld;
		public UnityEvent onButtonDown;
		public UnityEvent onButtonUp;

		/// <summary>
		/// This check runs once; filling the list or events later does not re-enable the component.
		/// </summary>
		private void Start()
		{
			if (	!IsButtonListValid()
				||	(	onButtonHeld	== null
					&&	onButtonDown	== null
					&&	onButtonUp		== null
				)
			)
			{
				this.enabled = false;
			}
		}

		/// <summary>
		/// Held, down and up are checked independently, so one frame can fire both down and held.
		/// Each event fires at most once per frame, however many listed buttons match. Null or
		/// empty names are skipped.
		/// </summary>
		private void Update()
		{	
			if (buttonNames != null && buttonNames.Length > 0)
			{
				if (onButtonHeld != null)
				{
					for (int buttonIndex = 0; buttonIndex < buttonNames.Length; ++buttonIndex)
					{
						if (!string.IsNullOrEmpty(buttonNames[buttonIndex]) && Input.GetButton(buttonNames[buttonIndex]))
						{
							onButtonHeld.Invoke();
							break;
						}
					}
				}
				
				if (onButtonDown != null)
				{
					for (int buttonIndex = 0; buttonIndex < buttonNames.Length; ++buttonIndex)
					{
						if (!string.IsNullOrEmpty(buttonNames[buttonIndex]) && Input.GetButtonDown(buttonNames[buttonIndex]))
						{
							onButtonDown.Invoke();
							break;
						}
					}
				}

				if (onButtonUp != null)
				{
					for (int buttonIndex = 0; buttonIndex < buttonNames.Length; ++buttonIndex)
					{
						if (!string.IsNullOrEmpty(buttonNames[buttonIndex]) && Input.GetButtonUp(buttonNames[buttonIndex]))
						{
							onButtonUp.Invoke();
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The list is valid when it holds at least one non-null, non-empty name; for example, {
		/// "", null, "Jump" } passes and { "", null } fails.
		/// </summary>
		private bool IsButtonListValid()
		{
			return	(	buttonNames != null
					&&	buttonNames.Length > 0
					&&	Array.Exists(buttonNames, i => i != null && i != string.Empty)
				);
		}
	}
}

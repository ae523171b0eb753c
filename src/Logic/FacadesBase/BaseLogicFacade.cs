/*
 * Base for the Unity-side logic facades: it gives subclasses the current game core and player
 * profile, and lets callers defer an action by one frame with a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using Logic.Core;
using Logic.PlayerProfile;

namespace Logic.FacadesBase
{
	public class BaseLogicFacade : MonoBehaviour
	{
		protected IGameCore gameCore { get { return GameCoreComponent.current; } }
		public IPlayerProfile playerProfile { get { return gameCore.playerProfile; } }

		public void DelayedInvoke(Action action)
		{
			StartCoroutine(NextFrame(action));
		}

		private static IEnumerator NextFrame(Action action)
		{
			// Yielding null resumes on the next frame, so the action runs one frame after
			// DelayedInvoke; the coroutine stops if this component is destroyed or its GameObject
			// is deactivated first.
			yield return null;
			action();
		}
	}
}

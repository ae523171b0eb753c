/*
 * Supplies an actor's overhead UI position as the actor's position, or its default provider's
 * result, plus a fixed shift. Each read recomputes and caches the position unless updates are off,
 * in which case the last cached value is returned. The provider counts as enabled when
 * alwaysEnabled is set or the actor shows its overhead UI.
 */
using UnityEngine;

using View.UI.OverheadUI;

namespace View.Actors.OverheadUI {
	public class ActorPositionWorldPositionProvider<IDType> : IWorldPositionProvider {

		Vector3 IWorldPositionProvider.GetWorldPosition() {
			if (!updateDisabled) {
				cachedPosition = CalculatePosition ();
			}
			return cachedPosition;
		}

		bool IWorldPositionProvider.allowUpdate {
			get {
				return !updateDisabled;
			}
			set {
				updateDisabled = !value;
			}
		}

		bool IWorldPositionProvider.enabled {
			get {
				return alwaysEnabled || trackedActor.displayMode == DisplayMode.ShowActorAndOverheadUI;
			}
			set {
				//not used atm
			}
		}

		private Vector3 cachedPosition;
		private Vector3 shift;

		private bool updateDisabled;
		private bool alwaysEnabled;
		private bool chainActorsProvider;

		private IActor<IDType> trackedActor;

		/// <summary>
		/// The shift stays zero here. The first position is computed now so a frozen provider still
		/// has a value.
		/// </summary>
		public ActorPositionWorldPositionProvider(IActor<IDType> actor, bool chainActorsProvider = false, bool alwaysEnabled = false) {
			this.updateDisabled = false;

			this.trackedActor = actor;

			this.chainActorsProvider = chainActorsProvider;
			this.alwaysEnabled = alwaysEnabled;

			cachedPosition = CalculatePosition ();
		}

		public ActorPositionWorldPositionProvider(IActor<IDType> actor, Vector3 shift, bool chainActorsProvider = false, bool alwaysEnabled = false) {
			this.updateDisabled = false;

			this.shift = shift;

			this.trackedActor = actor;

			this.chainActorsProvider = chainActorsProvider;
			this.alwaysEnabled = alwaysEnabled;

			cachedPosition = CalculatePosition ();
		}
			

		private Vector3 CalculatePosition() {
			// Chaining adds the shift to the actor's own provider result, and falls back to the
			// actor's position when it has none.
			if (chainActorsProvider) {
				var actorsProvider = trackedActor.defaultWorldPositionProvider;
				if (actorsProvider != null) {
					return actorsProvider.GetWorldPosition () + shift;
				}
			}

			return trackedActor.position + shift;
		}


	}

}

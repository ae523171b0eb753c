/*
 * Base for clickable scene actors with a typed id. Init stores the id, room conductor, display
 * mode and a shared data object. An optional overhead icon can be parented above the actor, and it
 * is owned through an OverheadIconHolder. RemoveOverheadUIIcon runs from Init when noOverheadUI is
 * set, from Destroy and from OnDestroy. Subclasses may override SetSelection and SetDisplayMode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using View.Rooms;
using View.UI.OverheadUI;

namespace View.Actors
{
	/// <summary>
	/// While eventRedirectionTarget is set (an equipment in use), clicks on the actor go to that
	/// target's click handlers; otherwise onPointerClick hands them on with the actor's id.
	/// </summary>
	public class Actor<IDType> : MonoBehaviour, IPointerClickHandler
	{
		/// <summary>
		/// Local offset under the actor, so the actor's own scale stretches it: 2 units above the
		/// pivot at scale 1.
		/// </summary>
		static readonly Vector3 overheadIconOffset = new Vector3(0.0f, 2.0f, 0.0f);

		[SerializeField]
		protected Renderer shadowRenderer;

		OverheadIconHolder currentHolder;

		public IDType id { get; private set; }
		public DisplayMode displayMode { get; private set; }
		public RoomConductor roomConductor { get; set; }
		protected object sharedDataProvider { get; private set; }

		public Vector3 position { get { return transform.position; } }
		public OverheadUIIcon overheadUIIcon { get { return currentOverheadUIIcon; } }
		protected OverheadUIIcon currentOverheadUIIcon { get; private set; }
		protected GameObject eventRedirectionTarget { private get; set; }
		public readonly ActorPointerClickEvent<IDType> onPointerClick = new ActorPointerClickEvent<IDType>();

		/// <summary>
		/// The display mode is Normal until Init or SetDisplayMode changes it.
		/// </summary>
		protected void Awake()
		{
			displayMode = DisplayMode.Normal;
		}

		protected void Init(object sharedDataProvider, IDType id, RoomConductor roomConductor, DisplayMode displayMode, bool noOverheadUI)
		{
			this.sharedDataProvider = sharedDataProvider;
			this.id = id;
			this.roomConductor = roomConductor;
			this.displayMode = displayMode;
			if (noOverheadUI)
				RemoveOverheadUIIcon();
		}

		public virtual void Destroy()
		{
			// Releases the icon before destroying the GameObject; OnDestroy later calls
			// RemoveOverheadUIIcon again, by then with nothing held.
			RemoveOverheadUIIcon();
			sharedDataProvider = null;
			Destroy(gameObject);
		}

		public virtual void SetSelection(bool selected)
		{
		}

		public virtual void SetDisplayMode(DisplayMode displayMode)
		{
			this.displayMode = displayMode;
		}

		public void SetOverheadUIIcon(OverheadIconHolder holder, bool forceAppear)
		{
			// A different icon releases the old holder first; assigning the same icon again keeps
			// it without a release.
			if (holder.icon != currentOverheadUIIcon)
				RemoveOverheadUIIcon();
			currentHolder = holder;
			currentOverheadUIIcon = holder.icon;
			// Parenting with worldPositionStays false keeps the icon's local values, then it is
			// placed at the fixed offset.
			currentOverheadUIIcon.transform.SetParent(transform, false);
			currentOverheadUIIcon.transform.localPosition = overheadIconOffset;
			// Without forceAppear, the icon's visibility is left as it was.
			if (forceAppear)
				currentOverheadUIIcon.visible = true;
		}

		public void RemoveOverheadUIIcon()
		{
			// A shared icon that has moved on to another actor is left alone.
			if (currentHolder != null && currentOverheadUIIcon != null && currentOverheadUIIcon.transform.parent == transform)
				currentHolder.Release();
			currentHolder = null;
			currentOverheadUIIcon = null;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			// Every click handler component on the target gets the same event data.
			if (eventRedirectionTarget != null)
				foreach (IPointerClickHandler handler in eventRedirectionTarget.GetComponents<IPointerClickHandler>())
					handler.OnPointerClick(eventData);
			else
				onPointerClick.Invoke(id, eventData);
		}

		void OnDestroy()
		{
			RemoveOverheadUIIcon();
		}
	}
}

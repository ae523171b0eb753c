using UnityEngine;
using View.Rooms;
using View.UI.OverheadUI;

namespace View.Actors
{
	public class Actor<IDType> : MonoBehaviour
	{
		[SerializeField]
		protected Renderer shadowRenderer;

		public IDType id { get; private set; }
		public DisplayMode displayMode { get; private set; }
		public RoomConductor roomConductor { get; set; }
		protected object sharedDataProvider { get; private set; }

		public Vector3 position { get { throw new System.NotImplementedException(); } }
		public OverheadUIIcon overheadUIIcon { get { throw new System.NotImplementedException(); } }
		protected OverheadUIIcon currentOverheadUIIcon { get { throw new System.NotImplementedException(); } }
		protected GameObject eventRedirectionTarget { set { throw new System.NotImplementedException(); } }

		protected void Awake()
		{
			throw new System.NotImplementedException();
		}

		protected void Init(object sharedDataProvider, IDType id, RoomConductor roomConductor, DisplayMode displayMode, bool noOverheadUI)
		{
			throw new System.NotImplementedException();
		}

		public virtual void Destroy()
		{
			throw new System.NotImplementedException();
		}

		public virtual void SetSelection(bool selected)
		{
			throw new System.NotImplementedException();
		}

		public virtual void SetDisplayMode(DisplayMode displayMode)
		{
			throw new System.NotImplementedException();
		}

		public void SetOverheadUIIcon(OverheadIconHolder holder, bool forceAppear)
		{
			throw new System.NotImplementedException();
		}

		public void RemoveOverheadUIIcon()
		{
			throw new System.NotImplementedException();
		}
	}
}

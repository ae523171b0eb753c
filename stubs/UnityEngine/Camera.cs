// Stand-in for Unity's UnityEngine.Camera, Canvas, CanvasGroup and RectTransformUtility (the host engine is not rebuilt here).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float aspect => (float)Screen.width / Screen.height;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in UnityHost.objects)
					if (go.activeInHierarchy)
						foreach (Component c in go.components) if (c is Camera cam && cam.enabledValue) return cam;
				return null;
			}
		}

		// A perspective projection looking along the camera's forward; z is the depth (negative behind the camera).
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = Mathf.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			float t = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(0.5f + 0.5f * l.x / (z * t * aspect), 0.5f + 0.5f * l.y / (z * t), l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
	}

	public static class RectTransformUtility
	{
		// With no camera (an overlay canvas) world x, y are screen pixels, as in Unity.
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}
	}
}

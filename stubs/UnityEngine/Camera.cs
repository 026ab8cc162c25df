// Stand-in for UnityEngine's Camera: state and the screen/viewport/world mapping (nothing is rendered).
// Screen pixels run 0..Screen.width, 0..Screen.height from the bottom left; the camera looks along its forward (+z).
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
		/// <summary>Viewport rectangle, normalized to the screen.</summary>
		public Rect rect = new Rect(0, 0, 1, 1);
		float mAspect = -1;

		/// <summary>Enabled cameras on active objects.</summary>
		public static Camera[] allCameras => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy).ToArray();
		/// <summary>The camera tagged "MainCamera", else the first camera.</summary>
		public static Camera main
		{
			get { Camera[] all = allCameras; return all.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? all.FirstOrDefault(); }
		}

		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		/// <summary>Width / height; the pixel rectangle's until set.</summary>
		public float aspect { get { Rect r = pixelRect; return mAspect > 0 ? mAspect : r.width / r.height; } set { mAspect = value; } }

		/// <summary>Half the view height at distance pZ in front of the camera.</summary>
		float HalfHeight(float pZ) => orthographic ? orthographicSize : pZ * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(l.z);
			return new Vector3(l.x / (2 * h * aspect) + 0.5f, l.y / (2 * h) + 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 l = new Vector3((position.x - 0.5f) * 2 * h * aspect, (position.y - 0.5f) * 2 * h, position.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
		public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
		/// <summary>A ray from the near plane: along forward (orthographic) or out from the camera (perspective).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(p, orthographic ? transform.rotation * Vector3.forward : p - transform.position);
		}
	}
}

// Stand-in for UnityEngine's Physics: raycasts against the world bounds of the scene's enabled colliders.
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(ray, out RaycastHit hit, distance, layerMask);
		/// <summary>The nearest hit along the ray; a ray starting inside a collider hits it at distance 0.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.bounds.IntersectRay(ray, out float d) || d > distance || (found && d >= hitInfo.distance)) continue;
				hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
				found = true;
			}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), distance, layerMask);

		/// <summary>Enabled colliders on active objects.</summary>
		internal static Collider[] Colliders() => Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy).ToArray();
	}
}

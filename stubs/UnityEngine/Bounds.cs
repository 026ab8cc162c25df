// Stand-in for UnityEngine's Bounds (engine axis-aligned box).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Bounds also has == and !=, Equals, ClosestPoint and SqrDistance. None of them exist
	/// here.
	/// </summary>
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 size { get { return extents * 2; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return center + extents; } set { SetMinMax(min, value); } }
		public void SetMinMax(Vector3 pMin, Vector3 pMax) { extents = (pMax - pMin) * 0.5f; center = pMin + extents; }

		public bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
		public bool Intersects(Bounds o)
		{
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
		}
		public void Encapsulate(Vector3 p) { SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p)); }
		public void Encapsulate(Bounds o) { Encapsulate(o.min); Encapsulate(o.max); }
		public void Expand(float amount) { extents += Vector3.one * (amount * 0.5f); }

		/// <summary>Slab test; a ray starting inside gives distance 0.</summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = 0, far = float.PositiveInfinity;
			Vector3 a = min, b = max, o = ray.origin, d = ray.direction;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < a[i] || o[i] > b[i]) return false;
					continue;
				}
				float t1 = (a[i] - o[i]) / d[i], t2 = (b[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				near = Math.Max(near, t1); far = Math.Min(far, t2);
				if (near > far) return false;
			}
			distance = near;
			return true;
		}
		public override string ToString() => string.Format("Center: {0}, Extents: {1}", center, extents);
	}
}

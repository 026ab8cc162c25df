// Stand-in for UnityEngine's BoxCollider (local center/size; world bounds through the transform).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// This stub always bounds the eight transformed corners, even when the collider is
		/// disabled or its object inactive; Unity then gives an empty box.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 e = size * 0.5f;
				Bounds b = new Bounds(transform.TransformPoint(center - e), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
				}
				return b;
			}
		}
	}
}

// Stand-in for UnityEngine's Collider (base of the shapes; used by Physics.Raycast and Rigidbody contacts).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>World-space box around the collider.</summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		/// <summary>The Rigidbody on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}
}

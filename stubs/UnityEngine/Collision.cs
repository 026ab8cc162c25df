// Stand-in for UnityEngine's Collision (what OnCollisionEnter receives: the other collider).
namespace UnityEngine
{
	public class Collision
	{
		public Collision(Collider pOther) { collider = pOther; }
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
	}
}

// Stand-in for UnityEngine's Rigidbody: velocity integrated each fixed step, and OnCollisionEnter
// sent (once when overlap starts) when its collider's bounds start to overlap another collider's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;
		[NonSerialized] HashSet<Collider> mTouching;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
		/// <summary>
		/// Torque is divided by mass, not by the inertia tensor as Unity does, so a body's shape
		/// never affects how fast it spins up.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode); }
		Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return f / mass * Time.deltaTime;
				case ForceMode.Acceleration: return f * Time.deltaTime;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}

		/// <summary>
		/// Overlap only sends messages: bodies are never pushed apart, unlike in Unity.
		/// </summary>
		private void FixedUpdate()
		{
			float dt = Time.deltaTime;
			if (!isKinematic)
			{
				if (useGravity) velocity += Physics.gravity * dt;
				transform.position += velocity * dt;
				if (angularVelocity.sqrMagnitude > 0)
					transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			}
			Collider own = GetComponent<Collider>();
			if (mTouching == null) mTouching = new HashSet<Collider>();
			var now = new HashSet<Collider>();
			if (own != null && own.enabled && !own.isTrigger)
			{
				Bounds b = own.bounds;
				foreach (Collider c in Physics.Colliders())
					if (c != own && !c.isTrigger && c.attachedRigidbody != this && b.Intersects(c.bounds)) now.Add(c);
			}
			foreach (Collider c in now)
			{
				if (mTouching.Contains(c)) continue;
				Rigidbody other = c.attachedRigidbody;
				gameObject.SendMessage("OnCollisionEnter", new Collision(c), SendMessageOptions.DontRequireReceiver);
				// A body on the other side sends its own message.
				if (other == null) c.gameObject.SendMessage("OnCollisionEnter", new Collision(own), SendMessageOptions.DontRequireReceiver);
			}
			mTouching = now;
		}
	}
}

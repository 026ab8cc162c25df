// Stand-in for UnityEngine's Transform (engine host): hierarchy and local/world position, rotation, scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		Vector3 mPosition = Vector3.zero;
		Quaternion mRotation = Quaternion.identity;
		Vector3 mScale = Vector3.one;

		#region Local and world values
		public Vector3 localPosition { get { return mPosition; } set { mPosition = value; } }
		public Quaternion localRotation { get { return mRotation; } set { mRotation = Norm(value); } }
		public Vector3 localScale { get { return mScale; } set { mScale = value; } }
		public Vector3 localEulerAngles { get { return mRotation.eulerAngles; } set { mRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return mParent == null ? mPosition : mParent.TransformPoint(mPosition); }
			set { mPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? mRotation : mParent.rotation * mRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		/// <summary>
		/// Multiplies scales axis by axis and ignores rotation, while Unity reads the scale from
		/// the world matrix, so under rotated, non-uniformly scaled parents the two differ.
		/// </summary>
		public Vector3 lossyScale { get { return mParent == null ? mScale : Vector3.Scale(mParent.lossyScale, mScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = mRotation * Vector3.Scale(mScale, p) + mPosition;
			return mParent == null ? v : mParent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (mParent != null) p = mParent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(mRotation) * (p - mPosition), mScale);
		}
		#endregion

		#region Moving
		// Unity 4's obsolete overload: turns about a world axis through the object's own position (degrees).
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle, axis) * rotation; }
		#endregion

		#region Hierarchy
		public Transform parent { get { return mParent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, mParent)) return;
			for (Transform t = p; t != null; t = t.mParent) if (ReferenceEquals(t, this)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = mGameObject.activeInHierarchy;
			AttachTo(p);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				mScale = p == null ? scale : Div(scale, p.lossyScale);
			}
			if (was != mGameObject.activeInHierarchy) EngineLoop.RefreshTree(mGameObject);
		}
		internal void AttachTo(Transform p)
		{
			mParent?.mChildren.Remove(this);
			mParent = p;
			p?.mChildren.Add(this);
		}
		public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.mChildren.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		/// <summary>
		/// Walks a copy of the child list, so reparenting inside a foreach still visits each
		/// original child, while Unity walks the live list and skips one.
		/// </summary>
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
		#endregion

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }
		static Quaternion Norm(Quaternion q)
		{
			float l = (float)Math.Sqrt(Quaternion.Dot(q, q));
			return l < 1e-9f ? Quaternion.identity : new Quaternion(q.x / l, q.y / l, q.z / l, q.w / l);
		}
	}
}

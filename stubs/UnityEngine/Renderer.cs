// Stand-in for UnityEngine's Renderer: state only, nothing is drawn. The world bounds are a box of
// boundsSize around boundsCenter (local, non-engine fields a prefab may set) through the transform.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector3 boundsCenter = Vector3.zero;
		public Vector3 boundsSize = new Vector3(1, 1, 0);
		Material mShared;
		[NonSerialized] Material mInstance;

		public Material sharedMaterial
		{
			get { return mShared ?? (mShared = new Material(Shader.Find("Diffuse"))); }
			set { mShared = value; mInstance = null; }
		}
		/// <summary>The renderer's own copy of the shared material, made on first use (as the engine does).</summary>
		public Material material
		{
			get
			{
				if (mInstance == null)
					mShared = mInstance = new Material(sharedMaterial);
				return mInstance;
			}
			set { sharedMaterial = value; }
		}
		public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(boundsCenter), Vector3.Scale(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)), boundsSize));
			}
		}
	}
}

// Stand-in for UnityEngine's Ray (origin and normalized direction).
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 mDirection;
		public Vector3 origin;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; mDirection = direction.normalized; }
		public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }
		public Vector3 GetPoint(float distance) => origin + mDirection * distance;
		public override string ToString() => string.Format("Origin: {0}, Dir: {1}", origin, mDirection);
	}
}

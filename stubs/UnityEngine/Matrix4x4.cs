// Stand-in for UnityEngine's Matrix4x4 (only TRS and identity; kept as its parts, nothing is drawn).
namespace UnityEngine
{
	public struct Matrix4x4
	{
		Vector3 mT, mS;
		Quaternion mR;
		public static Matrix4x4 identity => TRS(Vector3.zero, Quaternion.identity, Vector3.one);
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { mT = pos, mR = q, mS = s };
	}
}

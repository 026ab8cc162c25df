// Stand-in for UnityEngine's Gizmos (editor drawing: nothing is drawn).
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}

// Stand-in for UnityEngine's GUI (immediate-mode GUI: nothing is drawn, only the matrix is kept).
namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
	}
}

// Stand-in for UnityEngine's GUI (immediate-mode GUI: nothing is drawn; clicks come from EngineLoop).
namespace UnityEngine
{
	public static class GUI
	{
		static GUISkin mSkin;
		public static GUISkin skin { get { return mSkin ?? (mSkin = new GUISkin { name = "DefaultSkin" }); } set { mSkin = value; } }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static bool Button(Rect position, string text) => EngineLoop.GuiClick(text);
	}
}

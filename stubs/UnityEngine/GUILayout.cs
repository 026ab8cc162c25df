// Stand-in for UnityEngine's GUILayout (layout calls do nothing; clicks and typing come from EngineLoop).
namespace UnityEngine
{
	/// <summary>
	/// Width, MinWidth, MaxWidth and MinHeight drop their argument and all hand out one shared
	/// option, and BeginScrollView returns the position it was given, whereas Unity returns the
	/// position after any scrolling by the user.
	/// </summary>
	public static class GUILayout
	{
		static readonly GUILayoutOption mOption = new GUILayoutOption();
		public static GUILayoutOption Width(float width) => mOption;
		public static GUILayoutOption MinWidth(float minWidth) => mOption;
		public static GUILayoutOption MaxWidth(float maxWidth) => mOption;
		public static GUILayoutOption MinHeight(float minHeight) => mOption;

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }

		public static void Label(string text, params GUILayoutOption[] options) { EngineLoop.DrawGui(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { EngineLoop.DrawGui(text); }
		public static bool Button(string text, params GUILayoutOption[] options) => EngineLoop.GuiClick(text);
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => EngineLoop.GuiClick(text);
		public static string TextField(string text, params GUILayoutOption[] options) => EngineLoop.GuiText(text);
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) => EngineLoop.GuiText(text);
		public static string TextArea(string text, params GUILayoutOption[] options) => EngineLoop.GuiText(text);
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) => EngineLoop.GuiText(text);
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => EngineLoop.GuiClick(text) ? !value : value;
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) => EngineLoop.GuiClick(text) ? !value : value;
	}
}

// Stand-in for UnityEngine's GUIStyle (a named IMGUI style; nothing is drawn).
namespace UnityEngine
{
	public class GUIStyle
	{
		public string name { get; set; } = "";
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { name = other.name; }
	}
}

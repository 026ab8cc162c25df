// Stand-in for UnityEngine's GUISkin (IMGUI styles; any style name is made on demand).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A style name the skin lacks is made and kept on first lookup, matched without regard to
	/// case, whereas in Unity FindStyle returns null and GetStyle logs a warning for such a name.
	/// </summary>
	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> mStyles = new Dictionary<string, GUIStyle>();

		public GUIStyle label { get { return GetStyle("label"); } set { mStyles["label"] = value; } }
		public GUIStyle button { get { return GetStyle("button"); } set { mStyles["button"] = value; } }
		public GUIStyle box { get { return GetStyle("box"); } set { mStyles["box"] = value; } }
		public GUIStyle toggle { get { return GetStyle("toggle"); } set { mStyles["toggle"] = value; } }
		public GUIStyle textField { get { return GetStyle("textfield"); } set { mStyles["textfield"] = value; } }
		public GUIStyle textArea { get { return GetStyle("textarea"); } set { mStyles["textarea"] = value; } }

		public GUIStyle GetStyle(string styleName) => FindStyle(styleName);
		public GUIStyle FindStyle(string styleName)
		{
			string key = styleName.ToLowerInvariant();
			if (!mStyles.TryGetValue(key, out GUIStyle s)) mStyles[key] = s = new GUIStyle { name = styleName };
			return s;
		}
	}
}

// Stand-in for UnityEngine's Input (touches, mouse and axes fed by EngineLoop's input queue).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Touch[] mTouches = new Touch[0];
		internal static bool mMouseDown, mMouseHeld, mMouseUp;
		internal static readonly Dictionary<string, float> mAxes = new Dictionary<string, float>();

		public static Touch[] touches => (Touch[])mTouches.Clone();
		public static int touchCount => mTouches.Length;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) => button == 0 && mMouseDown;
		public static bool GetMouseButton(int button) => button == 0 && mMouseHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && mMouseUp;
		public static float GetAxis(string axisName) => mAxes.TryGetValue(axisName, out float v) ? v : 0;
	}
}

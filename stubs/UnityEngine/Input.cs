// Stand-in for UnityEngine's Input (touches, mouse and axes fed by EngineLoop's input queue).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Touch[] mTouches = new Touch[0];
		internal static readonly Dictionary<string, float> mAxes = new Dictionary<string, float>();

		public static Touch[] touches => (Touch[])mTouches.Clone();
		public static int touchCount => mTouches.Length;
		public static Vector3 mousePosition { get; internal set; }

		public static float GetAxis(string axisName) => mAxes.TryGetValue(axisName, out float v) ? v : 0;
	}
}

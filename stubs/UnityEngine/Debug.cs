// Stand-in for UnityEngine's Debug (engine host): Log/LogWarning print when env GAME_LOG is set; errors always.
using System;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		/// <summary>
		/// Always true here; Unity gives false in release players.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
		/// <summary>
		/// These draw nothing, unlike Unity, which shows the lines in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		/// <summary>
		/// Does not pause, unlike the Unity Editor.
		/// </summary>
		public static void Break() { }

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Application.RaiseLog(text, type == LogType.Exception ? text : string.Empty, type);
			string verbose = Environment.GetEnvironmentVariable("GAME_LOG");
			if ((type == LogType.Log || type == LogType.Warning) && (string.IsNullOrEmpty(verbose) || verbose == "0")) return;
			Console.Error.WriteLine("[" + type + "] " + text);
		}
	}
}

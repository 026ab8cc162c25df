// Stand-in for UnityEngine's Application (engine host): levels, platform, data path, log callback.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Only some of Unity's platforms.
	/// </summary>
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		/// <summary>LinuxPlayer unless a test sets it (e.g. to Android).</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }

		#region Levels
		public static string loadedLevelName { get; private set; } = string.Empty;
		public static int loadedLevel { get; private set; } = -1;
		public static void LoadLevel(string name) { EngineLoop.RequestLevel(name, null); }
		public static void LoadLevel(int index) { LoadLevel(EngineLoop.LevelName(index)); }
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			EngineLoop.RequestLevel(levelName, op);
			return op;
		}
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(EngineLoop.LevelName(index)); }
		internal static void SetLevel(string name, int index)
		{
			loadedLevelName = name;
			loadedLevel = index;
		}
		#endregion

		#region Paths
		/// <summary>Env GAME_PERSISTENT_PATH, default ~/.local/share/towerdefence; created if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				// Unity's Linux player keeps this under its config folder by company and product
				// name instead.
				string path = Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local/share/towerdefence");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		#endregion

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}

		/// <summary>
		/// Unity has no such call; it puts the level and platform back to this stub's starting
		/// values.
		/// </summary>
		internal static void Reset()
		{
			SetLevel(string.Empty, -1);
			platform = RuntimePlatform.LinuxPlayer;
		}
	}
}

// Stand-in for UnityEngine's Time (engine host): frame time driven only by EngineLoop's fixed step.
namespace UnityEngine
{
	public static class Time
	{
		internal static double sTime, sUnscaled, sLevelLoad;

		public static float time { get { return (float)sTime; } }
		public static float deltaTime { get { return EngineLoop.frameTime * timeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return EngineLoop.frameTime; } }
		public static float unscaledTime { get { return (float)sUnscaled; } }
		public static float realtimeSinceStartup { get { return (float)sUnscaled; } }
		public static float timeSinceLevelLoad { get { return (float)(sTime - sLevelLoad); } }
		public static float fixedTime { get { return (float)sTime; } }
		public static float fixedDeltaTime { get; set; } = EngineLoop.frameTime;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			sTime += deltaTime;
			sUnscaled += EngineLoop.frameTime;
		}

		internal static void Reset()
		{
			sTime = sUnscaled = sLevelLoad = 0;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = EngineLoop.frameTime;
		}
	}
}

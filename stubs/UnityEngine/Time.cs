// Stand-in for UnityEngine's Time (engine host): frame time driven only by EngineLoop's fixed step.
namespace UnityEngine
{
	public static class Time
	{
		internal static double sTime;

		public static float time { get { return (float)sTime; } }
		public static float deltaTime { get { return EngineLoop.frameTime * timeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			sTime += deltaTime;
		}

		internal static void Reset()
		{
			sTime = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}

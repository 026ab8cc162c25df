// Stand-in for UnityEngine's AudioListener (global volume and pause; nothing is heard).
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}
}

// Stand-in for UnityEngine's AudioClip (a silent placeholder, 1 second long unless set).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; } = 1;
	}
}

// Stand-in for UnityEngine's Texture (a blank placeholder with a size).
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; } = 64;
		public virtual int height { get; set; } = 64;
	}
}

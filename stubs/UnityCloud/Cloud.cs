// Stand-in for the Unity Cloud ads SDK's version holder.
namespace UnityCloud
{
	public static class Cloud
	{
		public static string version = "stand-in";
	}
}

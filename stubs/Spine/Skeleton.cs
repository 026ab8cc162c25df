// Stand-in for the Spine runtime's Skeleton, Skin and Attachment (named by the game's Spine interfaces).
namespace Spine
{
	public class Skeleton
	{
	}

	public class Skin
	{
		public string Name;
	}

	public class Attachment
	{
		public string Name;
	}
}

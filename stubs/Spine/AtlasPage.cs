// Stand-in for the Spine runtime's AtlasPage (named by the game's TextureLoader interface).
namespace Spine
{
	public class AtlasPage
	{
		public string name;
	}
}

// Stand-in for UnityEngine's GUILayoutOption (a layout hint; layout is not computed).
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}
}

// Stand-in for UnityEngine's LayerMask (bit mask of layers; the engine's built-in layer names).
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] mNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static int NameToLayer(string name) => name == "" ? -1 : Array.IndexOf(mNames, name);
	}
}

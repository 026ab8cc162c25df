// Stand-in for UnityEngine's Shader (a named placeholder).
namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>A placeholder shader with that name (never null).</summary>
		public static Shader Find(string name) => new Shader { name = name };
	}
}

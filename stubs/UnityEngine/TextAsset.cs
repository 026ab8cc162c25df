// Stand-in for UnityEngine's TextAsset (engine host): a .bytes/.txt file from Resources.
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] mBytes = new byte[0];

		public TextAsset() { }
		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			mBytes = bytes;
		}

		public byte[] bytes { get { return mBytes; } }
		public string text { get { return new StreamReader(new MemoryStream(mBytes)).ReadToEnd(); } }
		public override string ToString() { return text; }
	}
}

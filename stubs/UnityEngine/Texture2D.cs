// Stand-in for UnityEngine's Texture2D (a blank placeholder; PNG encoding gives a 1x1 transparent image).
using System;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public byte[] EncodeToPNG() => Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
		/// <summary>Accepts any bytes; the texture stays blank.</summary>
		public bool LoadImage(byte[] data) => data != null && data.Length > 0;
	}
}

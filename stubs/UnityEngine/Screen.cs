// Stand-in for UnityEngine's Screen (size from GAME_SCREEN_WIDTH/GAME_SCREEN_HEIGHT, default 1280x720).
using System;

namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		static int mWidth = Env("GAME_SCREEN_WIDTH", 1280), mHeight = Env("GAME_SCREEN_HEIGHT", 720);
		static int Env(string pName, int pDefault) => int.TryParse(Environment.GetEnvironmentVariable(pName), out int v) && v > 0 ? v : pDefault;

		public static int width => mWidth;
		public static int height => mHeight;
		/// <summary>
		/// Gives a fixed 60 Hz and the set screen size, while Unity reports the display's own mode.
		/// </summary>
		public static Resolution currentResolution => new Resolution { width = mWidth, height = mHeight, refreshRate = 60 };
		internal static void SetSize(int w, int h) { mWidth = w; mHeight = h; }
	}
}

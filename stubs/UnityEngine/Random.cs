// Stand-in for UnityEngine's Random (backed by System.Random with a settable seed).
namespace UnityEngine
{
	public static class Random
	{
		static int mSeed = System.Environment.TickCount;
		static System.Random mRandom = new System.Random(mSeed);

		public static int seed { get { return mSeed; } set { mSeed = value; mRandom = new System.Random(value); } }
		/// <summary>0..1 inclusive.</summary>
		public static float value => (float)(mRandom.Next(0, 16777217) / 16777216.0);
		/// <summary>Max exclusive; returns min when max is not above it.</summary>
		public static int Range(int min, int max) => max > min ? mRandom.Next(min, max) : min;
		/// <summary>Max inclusive.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;
	}
}

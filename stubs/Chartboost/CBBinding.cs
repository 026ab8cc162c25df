// Stand-in for the Chartboost plugin's CBBinding calls: ads "show" and close at once, with no network.
using System.Collections.Generic;

namespace Chartboost
{
	public static class CBBinding
	{
		/// <summary>Test hook: true makes every ad fail to load.</summary>
		public static bool standInFails = false;
		/// <summary>Test hook: what was shown ("interstitial", "moreApps").</summary>
		public static List<string> standInShown = new List<string>();
		/// <summary>Test hook: the locations asked to be cached.</summary>
		public static List<string> standInCached = new List<string>();

		public static void init()
		{
		}

		public static void cacheInterstitial(string pLocation)
		{
			standInCached.Add(pLocation);
		}

		public static void showInterstitial()
		{
			if(!standInFails)
				standInShown.Add("interstitial");
			CBManager.RaiseInterstitial(standInFails, "Default");
		}

		public static void showMoreApps()
		{
			if(!standInFails)
				standInShown.Add("moreApps");
			CBManager.RaiseMoreApps(standInFails);
		}
	}
}

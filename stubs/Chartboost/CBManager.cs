// Stand-in for the Chartboost plugin's CBManager events.
using System;

namespace Chartboost
{
	public static class CBManager
	{
		public static event Action<string> didShowInterstitialEvent;
		public static event Action<string> didCloseInterstitialEvent;
		public static event Action<string> didFailToLoadInterstitialEvent;
		public static event Action didShowMoreAppsEvent;
		public static event Action didCloseMoreAppsEvent;
		public static event Action didFailToLoadMoreAppsEvent;

		// Shown then closed at once, or a load failure.
		internal static void RaiseInterstitial(bool pFails, string pLocation)
		{
			if(pFails)
			{
				didFailToLoadInterstitialEvent?.Invoke(pLocation);
				return;
			}
			// Close follows show at once here, not when the user dismisses the ad as in the
			// plugin.
			didShowInterstitialEvent?.Invoke(pLocation);
			didCloseInterstitialEvent?.Invoke(pLocation);
		}

		internal static void RaiseMoreApps(bool pFails)
		{
			if(pFails)
			{
				didFailToLoadMoreAppsEvent?.Invoke();
				return;
			}
			didShowMoreAppsEvent?.Invoke();
			didCloseMoreAppsEvent?.Invoke();
		}
	}
}

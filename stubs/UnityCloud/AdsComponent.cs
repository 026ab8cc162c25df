// Stand-in for the Unity Cloud ads SDK's AdsComponent: sessions start, interstitials cache, show and close at once.
using System;

namespace UnityCloudInternal
{
	public static class AdsComponent
	{
		/// <summary>Test hook: true makes every call report its *Error delegate.</summary>
		public static bool standInFails = false;

		public static Action onStartSessionSuccess;
		public static Action<Exception> onStartSessionError;
		public static Action<string> onCacheInterstitialSuccess;
		public static Action<Exception> onCacheInterstitialError;
		public static Action<string> onShowInterstitialSuccess;
		public static Action<Exception> onShowInterstitialError;
		public static Action<string> onHideInterstitialSuccess;
		public static Action<Exception> onHideInterstitialError;

		public static void StartSession()
		{
			if(standInFails)
				onStartSessionError?.Invoke(new Exception("session failed"));
			else
				onStartSessionSuccess?.Invoke();
		}

		public static void CacheInterstitial(string pId)
		{
			if(standInFails)
				onCacheInterstitialError?.Invoke(new Exception("cache failed: " + pId));
			else
				onCacheInterstitialSuccess?.Invoke(pId);
		}

		public static void ShowInterstitial()
		{
			ShowInterstitial("default");
		}

		public static void ShowInterstitial(string pId)
		{
			if(standInFails)
			{
				onShowInterstitialError?.Invoke(new Exception("show failed: " + pId));
				return;
			}
			onShowInterstitialSuccess?.Invoke(pId);
			// Hide follows show at once, not when the player closes the ad.
			onHideInterstitialSuccess?.Invoke(pId);
		}
	}
}

using UnityEngine;
using Chartboost;

public class ChartBoostHelper
{
	public enum eState
	{
		SHOW,
		HIDE,
		FAIL
	}

	static bool mIsInit = false;

	static void Init()
	{
		// The ad SDK is initialised once per run.
		if(mIsInit)
			return;
		mIsInit = true;
		CBBinding.init();
	}

	public static void ShowInstertitial(System.Action<eState> pEvent = null)
	{
		Init();
		if(pEvent != null)
		{
			System.Action<string> onClose = null;
			// Each handler removes itself when it fires, but the other two stay subscribed, so
			// they can fire on a later ad.
			onClose = delegate(string obj) 
			{
				CBManager.didCloseInterstitialEvent -= onClose;
				pEvent(eState.HIDE);
			};
			System.Action<string> onShow = null;
			onShow = delegate(string obj) 
			{
				// A new interstitial is cached as soon as one shows, so the next request has one
				// ready.
				CBBinding.cacheInterstitial(obj);
				CBManager.didShowInterstitialEvent -= onShow;
				pEvent(eState.SHOW);
			};
			System.Action<string> onFail = null;
			onFail = delegate(string obj) 
			{
				Debug.Log(obj);
				CBManager.didFailToLoadInterstitialEvent -= onFail;
				pEvent(eState.FAIL);
			};
			CBManager.didFailToLoadInterstitialEvent += onFail;
			CBManager.didShowInterstitialEvent += onShow;
			CBManager.didCloseInterstitialEvent += onClose;
		}
		// The ad is shown even without a callback.
		CBBinding.showInterstitial();
	}
	
	public static void ShowMoreApps(System.Action<eState> pEvent)
	{
		Init();
		if(pEvent != null)
		{
			System.Action onClose = null;
			onClose = delegate 
			{
				CBManager.didCloseMoreAppsEvent -= onClose;
				pEvent(eState.HIDE);
			};
			System.Action onShow = null;
			onShow = delegate 
			{
				CBManager.didShowMoreAppsEvent -= onShow;
				pEvent(eState.SHOW);
			};
			System.Action onFail = null;
			onFail = delegate 
			{
				CBManager.didFailToLoadMoreAppsEvent -= onFail;
				pEvent(eState.FAIL);
			};
			CBManager.didFailToLoadMoreAppsEvent += onFail;
			CBManager.didShowMoreAppsEvent += onShow;
			CBManager.didCloseMoreAppsEvent += onClose;
		}
		CBBinding.showMoreApps();
	}
}

/*
 * Wraps the ad library's interstitial and more-apps screens, starting its binding on first use.
 * When a callback is passed, one-shot handlers are attached to the library's show, fail and close
 * events before the request and report SHOW, FAIL or HIDE through it.
 */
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
		if(mIsInit)
			return;
		mIsInit = true;
		CBBinding.init();
	}

	public static void ShowInstertitial(System.Action<eState> pEvent = null)
	{
		Init();
		// Without a callback the ad is shown with no handlers attached.
		if(pEvent != null)
		{
			System.Action<string> onClose = null, onShow = null, onFail = null;
			// A shown ad drops the fail handler and a failed one drops all three, so none is left
			// to fire on a later ad.
			onClose = delegate(string obj) 
			{
				CBManager.didCloseInterstitialEvent -= onClose;
				pEvent(eState.HIDE);
			};
			onShow = delegate(string obj) 
			{
				// After a show, requests a fresh cache for the same location passed in obj.
				CBBinding.cacheInterstitial(obj);
				CBManager.didShowInterstitialEvent -= onShow;
				CBManager.didFailToLoadInterstitialEvent -= onFail;
				pEvent(eState.SHOW);
			};
			onFail = delegate(string obj) 
			{
				Debug.Log(obj);
				CBManager.didFailToLoadInterstitialEvent -= onFail;
				CBManager.didShowInterstitialEvent -= onShow;
				CBManager.didCloseInterstitialEvent -= onClose;
				pEvent(eState.FAIL);
			};
			CBManager.didFailToLoadInterstitialEvent += onFail;
			CBManager.didShowInterstitialEvent += onShow;
			CBManager.didCloseInterstitialEvent += onClose;
		}
		CBBinding.showInterstitial();
	}
	
	public static void ShowMoreApps(System.Action<eState> pEvent)
	{
		Init();
		if(pEvent != null)
		{
			// Same one-shot pattern as the interstitial, with parameterless events; the close
			// handler stays attached after a show and removes itself on close.
			System.Action onClose = null, onShow = null, onFail = null;
			onClose = delegate 
			{
				CBManager.didCloseMoreAppsEvent -= onClose;
				pEvent(eState.HIDE);
			};
			onShow = delegate 
			{
				CBManager.didShowMoreAppsEvent -= onShow;
				CBManager.didFailToLoadMoreAppsEvent -= onFail;
				pEvent(eState.SHOW);
			};
			onFail = delegate 
			{
				CBManager.didFailToLoadMoreAppsEvent -= onFail;
				CBManager.didShowMoreAppsEvent -= onShow;
				CBManager.didCloseMoreAppsEvent -= onClose;
				pEvent(eState.FAIL);
			};
			CBManager.didFailToLoadMoreAppsEvent += onFail;
			CBManager.didShowMoreAppsEvent += onShow;
			CBManager.didCloseMoreAppsEvent += onClose;
		}
		CBBinding.showMoreApps();
	}
}

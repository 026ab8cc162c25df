// Stand-in for the Tapsmart (GBoost) ad SDK's TapsmartManager: sessions start, ads are recorded and close at once.
using System.Collections.Generic;
using UnityEngine;

namespace Tapsmart
{
	public class TapsmartManager : MonoBehaviour
	{
		/// <summary>Test hook: every call with its arguments, e.g. "ShowIcon TOP_LEFT 0 0".</summary>
		public static List<string> standInCalls = new List<string>();

		private VoidTypeCallback mOnMediumHide;
		private VoidTypeCallback mOnNormalHide;

		public void SetCountry(string pCountry) { standInCalls.Add("SetCountry " + pCountry); }

		public void StartSession(string pIPhoneKey, string pAndroidKey, SessionCallback pCallback)
		{
			StartSession(pIPhoneKey, pAndroidKey, false, pCallback);
		}

		public void StartSession(string pIPhoneKey, string pAndroidKey, bool pTestMode, SessionCallback pCallback)
		{
			standInCalls.Add("StartSession");
			if(pCallback != null)
				pCallback(SessionStartResult.Success);
		}

		public void CacheIcon() { standInCalls.Add("CacheIcon"); }

		public void ShowIcon() { standInCalls.Add("ShowIcon"); }

		public void ShowIcon(IconPosition pPosition, int pOffsetX, int pOffsetY)
		{
			standInCalls.Add("ShowIcon " + pPosition + " " + pOffsetX + " " + pOffsetY);
		}

		public void HideIcon() { standInCalls.Add("HideIcon"); }

		public void CacheMedium() { standInCalls.Add("CacheMedium"); }

		// A banner stays until hidden; its callback runs on Hide.
		public void ShowMedium(VoidTypeCallback pOnHide)
		{
			standInCalls.Add("ShowMedium");
			mOnMediumHide = pOnHide;
		}

		public void HideMedium()
		{
			standInCalls.Add("HideMedium");
			Hidden(ref mOnMediumHide);
		}

		public void CacheNormal() { standInCalls.Add("CacheNormal"); }

		public void ShowNormal(VoidTypeCallback pOnHide)
		{
			standInCalls.Add("ShowNormal");
			mOnNormalHide = pOnHide;
		}

		public void HideNormal()
		{
			standInCalls.Add("HideNormal");
			Hidden(ref mOnNormalHide);
		}

		public void CacheFullpage() { standInCalls.Add("CacheFullpage"); }

		// Full-screen ads are closed at once.
		public void ShowFullpage(VoidTypeCallback pOnHide)
		{
			standInCalls.Add("ShowFullpage");
			if(pOnHide != null)
				pOnHide();
		}

		public void CacheRecommend() { standInCalls.Add("CacheRecommend"); }

		public void ShowRecommend(VoidTypeCallback pOnHide)
		{
			standInCalls.Add("ShowRecommend");
			if(pOnHide != null)
				pOnHide();
		}

		private static void Hidden(ref VoidTypeCallback pCallback)
		{
			var cb = pCallback;
			pCallback = null;
			if(cb != null)
				cb();
		}
	}
}

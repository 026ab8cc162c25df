/*
 * Starts one session with the ad service, using the device's country code and the platform keys,
 * on a holder object kept across scene loads.
 */
using UnityEngine;
using Tapsmart;

public class GBoostHelper 
{
	static bool mIsInit;
	static TapsmartManager mManager = null;

	public static void Init(SessionCallback pCallback = null)
	{
		if(!mIsInit)
		{
			GameObject holder = new GameObject("gboost");
			mManager = holder.AddComponent<TapsmartManager>();
			mManager.SetCountry(new GetCountry().GetCountryCode());
			mManager.StartSession(Constant.gboostIPhoneKey, Constant.gboostAndroidKey, false, pCallback);
			GameObject.DontDestroyOnLoad(holder);
			mIsInit = true;
		}
		else
		{
			// Later calls skip setup and report Success to the callback right away, even if the
			// first session has not finished starting.
			if(pCallback != null)
			{
				pCallback(SessionStartResult.Success);
			}
		}
	}

	public static void ShowFullpage(VoidTypeCallback pOnHide = null)
	{}

	public static void ShowMedium(VoidTypeCallback pOnHide = null)
	{}

	public static void HideMedium()
	{}

	public static void ShowNormal(VoidTypeCallback pOnHide = null)
	{}

	public static void HideNormal()
	{}
	
	public static void ShowSmall(Vector2 pOffset, IconPosition pAlignment = IconPosition.BottomLeft)
	{}

	public static void HideSmall()
	{}
}

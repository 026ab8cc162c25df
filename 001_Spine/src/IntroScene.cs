using UnityEngine;

public class IntroScene : BaseScene
{
    private void Start()
    {
        SoundManager.PlayBGMusic(true, "market_square");
        #if ((UNITY_ANDROID && !UNITY_EDITOR) || !CHARTBOOST_OFFLINE)
        GBoostHelper.ShowNormal(null);
        FlurryAgent.Instance.setReportLocation(true);
        FlurryAgent.Instance.setUserID(SystemInfo.deviceUniqueIdentifier);
        FlurryAgent.Instance.onStartSession("YOUR_FLURRY_API_KEY");
        #endif

        SocialNetworkHelper.Init();
    }
}

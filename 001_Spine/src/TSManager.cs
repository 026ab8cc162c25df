/*
 * Holds a test screen for an ad manager plus two helpers, a fixed bundle version string and a
 * device country lookup. TSManager persists across scene loads, creates its ad manager in Awake if
 * none is assigned, and in Start passes it the device country. OnGUI then draws rows of buttons
 * that call the manager's cache, show and hide methods for each ad format. Fullpage and recommend
 * ads are shown with FullpageCallback, which clears hideGUI.
 */
using UnityEngine;
using Tapsmart;

public static class CurrentBundleVersion
{
    public static readonly string version = "1.0";
}

public class GetCountry
{
	private static AndroidJavaObject _tapsmartPlugin;
	
	/// <summary>
	/// On Android, asks the native plugin for getDeviceCountry; on any other platform returns the
	/// fixed code "XX" without touching Java.
	/// </summary>
	public string GetCountryCode() {
		if (Application.platform == RuntimePlatform.Android) {
			// The plugin object is fetched once through the static instance method and kept in a
			// static field for all later calls from any GetCountry.
			if (_tapsmartPlugin == null)
			{
				// The using block disposes only the class handle; the returned plugin object stays
				// referenced in the static field.
				using (AndroidJavaClass jc = new AndroidJavaClass("net.topfuncoolgames.tapsmart.Tapsmart"))
				{
					_tapsmartPlugin = jc.CallStatic<AndroidJavaObject>("instance");
				}
			}
			return _tapsmartPlugin.Call<string>("getDeviceCountry");
		} else {
			return "XX";
		}
	}
}
	
public class TSManager : MonoBehaviour {


    public string androidSignatureKey = "YOUR_ANDROID_SIGNATURE_KEY";
    public string iPhoneSignatureKey;
    public TapsmartManager adManager;

    private bool hideGUI = false;

    void Awake() {
        DontDestroyOnLoad(gameObject);
        // A manager wired in the Inspector is kept; otherwise one is added to this same persistent
        // object.
        if (adManager == null) {
            adManager = gameObject.AddComponent<TapsmartManager>();
        }

    }
        
    void Start() {
		GetCountry gc = new GetCountry();
		// Start runs after Awake, so adManager is already set here.
		adManager.SetCountry(gc.GetCountryCode());
    }

	void FullpageCallback() {
		Debug.Log("CALLBACK from fullpage hide");
		hideGUI = false;
	}

    void OnGUI() {
        if (!hideGUI) {
            // Scales a fixed 568 by 320 layout to the screen: on a 1136 by 640 screen both factors
            // are 2, so a 120-wide button draws 240 pixels wide.
            GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3 (Screen.width/568f, Screen.height/320f, 1));
            GUILayout.BeginArea(new Rect(0, 0, 568, 320));
            GUILayout.BeginVertical();

            if (GUILayout.Button("Start Session", GUILayout.Width(120)))
            {
                // The session gets both platform keys and a null third argument.
                adManager.StartSession(iPhoneSignatureKey,
                                       androidSignatureKey,
                                       null);
            }
            GUILayout.Space(10);
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Cache Icon", GUILayout.Width(120)))
            {
                adManager.CacheIcon();
            }
            if (GUILayout.Button("Show Icon", GUILayout.Width(120)))
            {
                adManager.ShowIcon();
            }
            if (GUILayout.Button("Icon w/ offset", GUILayout.Width(120)))
            {
                adManager.ShowIcon(IconPosition.TOP_LEFT,0,0);
            }
            if (GUILayout.Button("Hide Icon", GUILayout.Width(120)))
            {
                adManager.HideIcon();
            }
            GUILayout.EndHorizontal();
            GUILayout.Space(10);
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Cache Medium", GUILayout.Width(120)))
            {
                adManager.CacheMedium();
            }
            if (GUILayout.Button("Show Medium", GUILayout.Width(120)))
            {
                adManager.ShowMedium(null);
            }
            if (GUILayout.Button("Hide Medium", GUILayout.Width(120)))
            {
                adManager.HideMedium();
            }
            GUILayout.EndHorizontal();
            GUILayout.Space(10);
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Cache Normal", GUILayout.Width(120)))
            {
                adManager.CacheNormal();
            }
            if (GUILayout.Button("Show Normal", GUILayout.Width(120)))
            {
                adManager.ShowNormal(null);
            }
            if (GUILayout.Button("Hide Normal", GUILayout.Width(120)))
            {
                adManager.HideNormal();
            }
            GUILayout.EndHorizontal();
            GUILayout.Space(10);
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Cache Fullpage", GUILayout.Width(120)))
            {
                adManager.CacheFullpage();
            }
            if (GUILayout.Button("Show Fullpage", GUILayout.Width(120)))
            {
                adManager.ShowFullpage(FullpageCallback);
            }
            GUILayout.EndHorizontal();
            GUILayout.Space(10);
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Cache Recommend", GUILayout.Width(120)))
            {
                adManager.CacheRecommend();
            }
            if (GUILayout.Button("Show Recommend", GUILayout.Width(120)))
            {
                adManager.ShowRecommend(FullpageCallback);
            }
            
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
    }
}

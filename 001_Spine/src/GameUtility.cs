/*
 * Static helpers for loading resources and serialized data, simple rate math, connection checks,
 * feature unlock flags in player prefs, a cached HD test and screen-to-world placement.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUtility
{
	public static List<string> unlockedFeatures = new List<string>();
	static bool mIsInitializeTest = false;
	static bool mIsHD = false;

	public static Object LoadUpdate(string pLocation, System.Type pType)
	{
		return Resources.Load(pLocation, pType);
	}

	public static object LoadCustomDataUpdate(string pLocation, System.Type pType)
	{
		TextAsset asset = LoadUpdate(pLocation, typeof(TextAsset)) as TextAsset;
		if(asset != null)
		{
			return SerializeUtility.Deserialize(pType, asset.bytes);
		}
		// Returns null when no text asset exists at the path.
		return null;
	}

	public static float ComputeAcceleration(float pInitialPos, float pElapsedPos, float pElapsedTime)
	{
		// Change over elapsed time; a zero pElapsedTime yields infinity or NaN.
		return (pElapsedPos - pInitialPos) / pElapsedTime;
	}

	public static Vector3 ComputeAcceleration(Vector3 pInitialPos, Vector3 pElapsedPos, float pElapsedTime)
	{
		return (pElapsedPos - pInitialPos) / pElapsedTime;
	}

    public static void HasConnection(System.Action<bool> pResult)
    {
        FBScoreSystem.FBScoreSystem.HasConnection(pResult, "http://www.google.com");
    }

    public static void ShowConnectionFailure(System.Action<DialogBox.eState> pEvent = null)
    {
        DialogBox.Show("Internet Failure", "Make sure you have internet connection to proceed!", pEvent, DialogBox.eButtonType.Ok, null);
    }

	public static void UnlockFeature(string pKey)
	{
		PlayerPrefs.SetInt(pKey, 1);
		// Repeated unlocks add the key again; IsFeatureUnlocked reads only player prefs, not this
		// list.
		unlockedFeatures.Add(pKey);
	}

	public static bool IsFeatureUnlocked(string pKey)
	{
		return PlayerPrefs.GetInt(pKey, 0) == 1 ? true : false;
	}

	public static bool isHD()
	{
		if(!mIsInitializeTest)
		{
			mIsInitializeTest = true;
			// Tested once against the display width, then cached; 1024 or wider counts as HD.
			mIsHD = Screen.currentResolution.width >= 1024 ? true : false;
		}
		return mIsHD;
	}

	public static Vector3 ScreenPercentToWorld(Camera pCam, Vector2 pScreenPercent)
	{
		Vector3 minPos = pCam.ScreenToWorldPoint(new Vector3(0,0,0));
		Vector3 maxPos = pCam.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
		// Interpolates between the world points at the screen's corners, e.g. (0.5, 0.5) gives the
		// center and (1, 0) the bottom-right, with z set to 0.
		return new Vector3(minPos.x + (maxPos.x - minPos.x) * pScreenPercent.x, minPos.y + (maxPos.y - minPos.y) * pScreenPercent.y, 0);
	}
}

// Stand-in for the Android Facebook plugin's FacebookAndroid calls (no network: logins succeed locally).
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
	/// <summary>Test hook: false makes logins fail (loginFailedEvent).</summary>
	public static bool standInLoginSucceeds = true;
	/// <summary>Test hook: the name of the user who logs in.</summary>
	public static string standInUserName = "Player";
	/// <summary>Test hook: every showDialog call (dialog type, parameters).</summary>
	public static List<(string dialogType, Dictionary<string, string> parameters)> standInDialogs = new List<(string, Dictionary<string, string>)>();

	// The device keeps the session token in app storage, so a later run's init reopens the session.
	private const string mTokenKey = "standInFacebookToken";
	private static bool mSessionValid;

	public static bool isSessionValid()
	{
		return mSessionValid;
	}

	public static void init(bool pPrintDebug)
	{
		if(!mSessionValid && standInLoginSucceeds && PlayerPrefs.GetInt(mTokenKey, 0) == 1)
			OpenSession();
	}

	public static void loginWithPublishPermissions(string[] pPermissions)
	{
		if(standInLoginSucceeds)
			OpenSession();
		else
			FacebookManager.RaiseLoginFailed("login failed");
	}

	public static void logout()
	{
		mSessionValid = false;
		PlayerPrefs.DeleteKey(mTokenKey);
	}

	public static void showDialog(string pDialogType, Dictionary<string, string> pParameters)
	{
		standInDialogs.Add((pDialogType, pParameters));
	}

	private static void OpenSession()
	{
		mSessionValid = true;
		PlayerPrefs.SetInt(mTokenKey, 1);
		FacebookManager.RaiseSessionOpened();
	}
}

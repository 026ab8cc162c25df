// Stand-in for the Android Twitter plugin's TwitterAndroid calls (no network: logins succeed locally).
using System.Collections.Generic;

public static class TwitterAndroid
{
	/// <summary>Test hook: false makes logins fail (loginDidFailEvent).</summary>
	public static bool standInLoginSucceeds = true;
	/// <summary>Test hook: every tweet (text, PNG bytes or null).</summary>
	public static List<(string text, byte[] image)> standInTweets = new List<(string, byte[])>();

	private static bool mLoggedIn;

	public static void init(string pConsumerKey, string pConsumerSecret)
	{
		TwitterAndroidManager.RaiseInitialized();
	}

	public static bool isLoggedIn()
	{
		return mLoggedIn;
	}

	public static void showLoginDialog()
	{
		mLoggedIn = standInLoginSucceeds;
		if(mLoggedIn)
			TwitterAndroidManager.RaiseLoginSucceeded("standInUser");
		else
			TwitterAndroidManager.RaiseLoginFailed("login failed");
	}

	public static void logout()
	{
		mLoggedIn = false;
	}

	public static void postUpdate(string pStatus)
	{
		standInTweets.Add((pStatus, null));
	}

	public static void postUpdateWithImage(string pStatus, byte[] pImage)
	{
		standInTweets.Add((pStatus, pImage));
	}
}

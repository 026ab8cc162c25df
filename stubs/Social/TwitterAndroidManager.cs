// Stand-in for the Android Twitter plugin's TwitterAndroidManager events.
using System;

public static class TwitterAndroidManager
{
	public static event Action twitterInitializedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action<string> loginDidSucceedEvent;

	internal static void RaiseInitialized() { twitterInitializedEvent?.Invoke(); }

	internal static void RaiseLoginFailed(string pError) { loginDidFailEvent?.Invoke(pError); }

	/// <summary>
	/// Raised inside showLoginDialog itself, since no dialog is shown.
	/// </summary>
	internal static void RaiseLoginSucceeded(string pUsername) { loginDidSucceedEvent?.Invoke(pUsername); }
}

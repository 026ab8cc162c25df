// Stand-in for the Android Facebook plugin's FacebookManager events.
using System;

public static class FacebookManager
{
	public static event Action<string> loginFailedEvent;
	public static event Action sessionOpenedEvent;

	internal static void RaiseLoginFailed(string pError) { loginFailedEvent?.Invoke(pError); }

	internal static void RaiseSessionOpened() { sessionOpenedEvent?.Invoke(); }
}

// Stand-in for the Flurry analytics plugin's FlurryAgent; calls are only recorded.
using System.Collections.Generic;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();

	/// <summary>Test hook: every call, e.g. "onStartSession KEY".</summary>
	public static List<string> standInCalls = new List<string>();

	public void setReportLocation(bool pReportLocation)
	{
		standInCalls.Add("setReportLocation " + pReportLocation);
	}

	public void setUserID(string pUserID)
	{
		standInCalls.Add("setUserID " + pUserID);
	}

	public void onStartSession(string pApiKey)
	{
		standInCalls.Add("onStartSession " + pApiKey);
	}
}

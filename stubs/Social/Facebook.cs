// Stand-in for the Facebook plugin's Graph API object: posts are only recorded; "me" is the session's user.
using System;
using System.Collections.Generic;

public class Facebook
{
	public static readonly Facebook instance = new Facebook();

	/// <summary>Test hook: every post (graph path, parameters).</summary>
	public static List<(string path, Dictionary<string, object> parameters)> standInPosts = new List<(string, Dictionary<string, object>)>();

	public void post(string pGraphPath, Dictionary<string, object> pParameters, Action<string, object> pCompletionHandler)
	{
		standInPosts.Add((pGraphPath, pParameters));
		if(pCompletionHandler != null)
			pCompletionHandler(null, new Dictionary<string, object> { { "id", "post" + standInPosts.Count } });
	}

	/// <summary>"me" answers the session user's name (FacebookAndroid.standInUserName); anything else, or no session, an error.</summary>
	public void graphRequest(string pGraphPath, Action<string, object> pCompletionHandler)
	{
		if(pGraphPath == "me" && FacebookAndroid.isSessionValid())
			pCompletionHandler(null, new Dictionary<string, object> { { "name", FacebookAndroid.standInUserName } });
		else
			pCompletionHandler("no session", null);
	}
}

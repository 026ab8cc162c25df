// Stand-in for the Facebook plugin's Graph API object (Facebook.instance.post); posts are only recorded.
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
}

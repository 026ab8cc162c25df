using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// REST calls to the Parse cloud: cloud functions and user requests. The answers arrive through the
/// callbacks once the request is done; a hidden "_Parse" object runs the waits.
/// </summary>
public class Parse : MonoBehaviour
{
	public static string applicationID = FBScoreSystem.Constansts.parse_APP_ID;
	public static string restAPI = FBScoreSystem.Constansts.parse_REST_Key;
	
	/// <summary>
	/// The cloud's address, from GAME_CLOUD_URL; by default the cloud stand-in on this machine.
	/// </summary>
	public static string baseUrl = Environment.GetEnvironmentVariable("GAME_CLOUD_URL") ?? "http://127.0.0.1:1337/1/";
	
	private static Parse mActive;
	
	/// <summary>
	/// Runs the cloud function with the JSON body; pState is handed back to the callback.
	/// </summary>
	public static void RunParseCode(object pState, string pFunctionName, string pJson, Action<object, WWW> pOnResult)
	{
		Send(baseUrl + "functions/" + pFunctionName, pJson, www => pOnResult(pState, www));
	}
	
	/// <summary>
	/// Posts the body to the path, or gets the path when the body is empty.
	/// </summary>
	public static void SendRequest(int pID, string pBody, string pPath, Action<int, WWW> pOnResult)
	{
		Send(baseUrl + pPath, pBody, www => pOnResult(pID, www));
	}
	
	private static void Send(string pUrl, string pBody, Action<WWW> pOnDone)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["X-Parse-Application-Id"] = applicationID;
		headers["X-Parse-REST-API-Key"] = restAPI;
		headers["Content-Type"] = "application/json";
		Wait(new WWW(pUrl, string.IsNullOrEmpty(pBody) ? null : Encoding.UTF8.GetBytes(pBody), headers), pOnDone);
	}
	
	/// <summary>
	/// Calls back once the request is done.
	/// </summary>
	public static void Wait(WWW pRequest, Action<WWW> pOnDone)
	{
		if(mActive == null)
		{
			GameObject obj = new GameObject("_Parse");
			DontDestroyOnLoad(obj);
			mActive = obj.AddComponent<Parse>();
		}
		mActive.StartCoroutine(_Wait(pRequest, pOnDone));
	}
	
	private static IEnumerator _Wait(WWW pRequest, Action<WWW> pOnDone)
	{
		yield return pRequest;
		pOnDone(pRequest);
	}
}

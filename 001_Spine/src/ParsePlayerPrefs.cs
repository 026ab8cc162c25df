/*
 * Stores and reads per-user string and float values on a Parse backend through cloud functions
 * named by mFunctionNameSet and mFunctionName. Public setters and getters pack the caller's
 * callback, and any default, into an attachment and pass it with a typed adapter lambda to
 * _SetObject or _GetObject. Those methods build a JSON body from escaped fields and call
 * Parse.RunParseCode, whose response callback unpacks the attachment and reports a status. Both
 * call Init first, which configures Parse only once. Results come back only through callbacks,
 * never as return values.
 */
using UnityEngine;

using System;
using System.Text;

using Boomlagoon.JSON;

public class ParsePlayerPrefs {
	#region Const Var
	private const string mDefaultID 	= "admin";
	private const string mFunctionName 	= "GetString";
	private const string mFunctionNameSet 	= "SetString";
	
	/// <summary>
	/// Holds the most recently parsed get response, shared by all requests; each new response
	/// replaces it, and the getters clear it once the caller's callback returns.
	/// </summary>
	private static JSONObject mObj;
	#endregion

	#region Enum
	/// <summary>
	/// Reported to callbacks: Success when the request had no error, NoData when a get failed and
	/// the default was returned, and Failed when a set request errored.
	/// </summary>
	public enum eResultStatus  {
		Success	=	0,
		NoData,
		Failed,
		Unknown
	}
	#endregion

	#region INI
	/// <summary>
	/// Static and never reset, so Init's setup runs once per app run.
	/// </summary>
	private static bool 	mIsInit = false;

	/// <summary>
	/// Copies the Parse app ID and REST key into Parse before the first request; later calls do
	/// nothing.
	/// </summary>
	private static void Init () 
	{
		if(!mIsInit)
		{
			mIsInit 			= true;
			Parse.applicationID = FBScoreSystem.Constansts.parse_APP_ID;
			Parse.restAPI		= FBScoreSystem.Constansts.parse_REST_Key;
		}
	}
	#endregion

	#region SetValue Handle
	//called when add new key
	public static void SetString (string pKey, string pValue, Action<string, eResultStatus> pOnResult = null, string pID = mDefaultID)
	{
		// The caller's callback travels as the attachment pVal and is cast back here; a null
		// pOnResult still sends the request but reports nothing.
		_SetObject(pKey, pValue, pOnResult, (pKey2, pVal, pStatus) => {
			if(pOnResult != null)
			{
				var act = (Action<string, eResultStatus>)pVal;
				act(pKey2, pStatus);
			}
		}, pID);
	}

	public static void SetFloat (string pKey, float pValue, Action<string, eResultStatus> pOnResult = null, string pID = mDefaultID)
	{
		// Zero is sent as an empty value rather than "0"; other values go as their ToString text.
		var jsVal = pValue != 0f ? pValue.ToString() : string.Empty;

		_SetObject(pKey, jsVal, pOnResult, (pKey2, pVal, pStatus) => {
			if(pOnResult != null)
			{
				var act = (Action<string, eResultStatus>)pVal;
				act(pKey2, pStatus);
			}
		}, pID);
	}
	#endregion

	#region GetValue Handle
	/// <summary>
	/// The default goes at index 0 and the callback at index 1 of an object array, so the shared
	/// untyped _GetObject can carry them back to the adapter.
	/// </summary>
	public static void GetString (string pKey, string pDefaultVal, Action<string, string, eResultStatus> pOnResult, string pID = mDefaultID, object pAttachedObj = null)
	{
		_GetObject(pKey, new object[] { pDefaultVal, pOnResult}, (pKey2, pAtt, pObj) => {
			var att = (object[]) pAtt;
			var onRs= (Action<string, string, eResultStatus>)att[1];
			var def = (string)att[0];

			// Null means the request errored, so the caller gets its default with NoData;
			// otherwise it gets the response's result field with Success.
			if(pObj != null)
			{
				onRs(pKey2, pObj.GetString("result"), eResultStatus.Success);
				pObj.Clear();
			}
			else
			{
				onRs(pKey2, def, eResultStatus.NoData);
			}

		}, pID);
	}

	/// <summary>
	/// Same flow as GetString; the default is boxed into the array and unboxed with a float cast at
	/// index 0.
	/// </summary>
	public static void GetFloat (string pKey, float pDefaultVal, Action<string, float, eResultStatus> pOnResult, string pID = mDefaultID)
	{
		_GetObject(pKey, new object[]{ pDefaultVal, pOnResult }, (pKey2, pAtt, pObj) =>{
			var att = (object[])pAtt;
			var onRs= (Action<string, float, eResultStatus>)att[1];
			var def = (float)att[0];

			if(pObj != null)
			{
				// SetFloat stores the number as text, "" for zero, which reads back as 0.
				float lVal;
				// The TryParse result is ignored: empty or unparseable text yields 0 and is still
				// reported as Success.
				float.TryParse(pObj.GetString("result"), out lVal);
				onRs(pKey2, lVal, eResultStatus.Success);
				pObj.Clear();
			}
			else
			{
				onRs(pKey2, def, eResultStatus.NoData);
			}
		}, pID);
	}
	#endregion

	#region Get/Set Object
	/// <summary>
	/// Sends key, id and value to the set function. The array (key, caller attachment, adapter)
	/// rides with the request and is unpacked in the response callback, which maps any request
	/// error to Failed.
	/// </summary>
	private static void _SetObject(string pKey, object pValue, object pObjectAtt, Action<string, object, eResultStatus> pOnResult, string pID = mDefaultID)
	{
		Init();
		// For key score, id admin and value 5, the body is
		// {"key":"score","id":"admin","value":"5"}; the doubled braces in the format string yield
		// literal braces.
		Parse.RunParseCode(new object[] { pKey, pObjectAtt, pOnResult}, mFunctionNameSet, string.Format("{{\"key\":\"{0}\",\"id\":\"{1}\",\"value\":\"{2}\"}}", EscapeJson(pKey), EscapeJson(pID), EscapeJson(pValue.ToString())), (ps, ww) => {
			var att = (object[]) ps;
			var onResult = (Action<string, object, eResultStatus>) att[2];

			// Only the error field decides the status; the response body of a set is not read.
			if(ww.error == null)
			{
				onResult((string)att[0], att[1], eResultStatus.Success);
			}
			else
			{
				onResult((string)att[0], att[1], eResultStatus.Failed);
			}
		});
	}

	/// <summary>
	/// Like _SetObject but with no value field; a successful response is parsed and handed on,
	/// while an error hands on null.
	/// </summary>
	private static void _GetObject(string pKey, object pAttached, Action<string, object, JSONObject> pOnResult, string pID = mDefaultID)
	{
		Init();
		Parse.RunParseCode(new object[]{ pKey, pAttached, pOnResult }, mFunctionName, string.Format("{{\"key\":\"{0}\",\"id\":\"{1}\"}}", EscapeJson(pKey), EscapeJson(pID)), (ps, ww) =>{
			var att = (object[])ps;
			var onResult = (Action<string, object, JSONObject>)att[2];

			if(ww.error == null)
			{
				mObj = JSONObject.Parse(ww.text);
				onResult((string)att[0], att[1], mObj);
			}
			else
			{
				onResult((string)att[0], att[1], null);
			}
		});
	}

	/// <summary>
	/// Makes a string safe inside a JSON string literal: a"b becomes a\"b, a backslash is doubled,
	/// and newline, return and tab become \n, \r and \t; null becomes empty.
	/// </summary>
	private static string EscapeJson(string pText)
	{
		if(pText == null) return string.Empty;
		var sb = new StringBuilder(pText.Length);
		foreach(char c in pText)
		{
			switch(c)
			{
			case '"':  sb.Append("\\\""); break;
			case '\\': sb.Append("\\\\"); break;
			case '\n': sb.Append("\\n"); break;
			case '\r': sb.Append("\\r"); break;
			case '\t': sb.Append("\\t"); break;
			default:
				if(c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c);
				else sb.Append(c);
				break;
			}
		}
		return sb.ToString();
	}
	#endregion
}

/*
 * Sends Parse user sign-up and login requests through Parse.SendRequest and logs the raw response
 * text. Sign-up posts a JSON body to the users endpoint; login puts the credentials in the query
 * string of the login endpoint. The reset, update and delete methods have empty bodies.
 */
using UnityEngine;

using System;
using System.Text;

public struct ParseUser {
	public string	username;
	private string	password;
	public string	email;
	public string	objectID;

	#region InternalMethod
	/// <summary>
	/// Escapes the username, password and email into a JSON body; an omitted email is sent as an
	/// empty string.
	/// </summary>
	public static void SignUp(string pUserName, string pPassword, string pEmail = "")
	{
		Parse.SendRequest(0, string.Format("{{\"username\":\"{0}\",\"password\":\"{1}\",\"email\":\"{2}\"}}", EscapeJson(pUserName), EscapeJson(pPassword), EscapeJson(pEmail)), "users", (requestID, response) => {
			Debug.Log(response.text);
		});
	}

	public static void Signin(string pUserName, string pPassword)
	{
		// Credentials are percent-encoded with Uri.EscapeDataString, so "a b" becomes a%20b, and
		// null becomes empty so the call does not throw.
		Parse.SendRequest(0, string.Empty, string.Format("login?username={0}&password={1}", Uri.EscapeDataString(pUserName ?? string.Empty), Uri.EscapeDataString(pPassword ?? string.Empty)), (requestID, response) => {
			Debug.Log(response.text);
		});
	}

	public static void ResetPassword()
	{

	}

	/// <summary>
	/// Same escaping as ParsePlayerPrefs.EscapeJson: quotes, backslashes and control characters get
	/// JSON escapes, and null becomes an empty string.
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

	#region OverideMethod
	public static void UpdateInformation()
	{

	}

	public static void DeleteUser()
	{

	}
	#endregion
}

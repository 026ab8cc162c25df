// Stand-in for the cloud server behind the game's Parse REST helper (HTTP on 127.0.0.1: GetString/SetString, sign-up, log-in).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class CloudServer
{
	/// <summary>What is stored: values[id][key] = JSON text, users[username] = fields.</summary>
	public class Data
	{
		public Dictionary<string, Dictionary<string, string>> values = new Dictionary<string, Dictionary<string, string>>();
		public Dictionary<string, Dictionary<string, string>> users = new Dictionary<string, Dictionary<string, string>>();
	}

	private static readonly JsonSerializerOptions mJsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

	private HttpListener mListener;
	private string mAppId;
	private string mRestKey;
	private string mDataFile;
	private Data mData;

	/// <summary>e.g. "http://127.0.0.1:PORT/1/".</summary>
	public string baseUrl { get; private set; }
	public int port { get; private set; }

	/// <summary>
	/// Starts listening on 127.0.0.1 (port 0 picks a free one). Requests must carry the
	/// X-Parse-Application-Id and X-Parse-REST-API-Key headers equal to pAppId/pRestKey (a null one
	/// accepts any value). With pDataFile the data is loaded from and saved to that JSON file.
	/// </summary>
	public static CloudServer Start(int pPort = 0, string pAppId = null, string pRestKey = null, string pDataFile = null)
	{
		if(pPort == 0)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			pPort = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		var server = new CloudServer { mAppId = pAppId, mRestKey = pRestKey, mDataFile = pDataFile, port = pPort };
		server.mData = pDataFile != null && File.Exists(pDataFile)
			? JsonSerializer.Deserialize<Data>(File.ReadAllText(pDataFile), mJsonOptions)
			: new Data();
		server.baseUrl = "http://127.0.0.1:" + pPort + "/1/";
		server.mListener = new HttpListener();
		server.mListener.Prefixes.Add("http://127.0.0.1:" + pPort + "/");
		server.mListener.Start();
		Task.Run(server.Listen);
		return server;
	}

	public void Stop()
	{
		mListener.Close();
	}

	private async Task Listen()
	{
		while(mListener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await mListener.GetContextAsync();
			}
			catch(Exception)
			{
				return;
			}
			_ = Task.Run(() => Handle(context));
		}
	}

	private void Handle(HttpListenerContext pContext)
	{
		var request = pContext.Request;
		int status;
		string answer;
		try
		{
			string body;
			using(var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();
			status = Answer(request, body, out answer);
		}
		catch(Exception e)
		{
			status = 400;
			answer = Error(107, "invalid request: " + e.Message);
		}
		try
		{
			var bytes = Encoding.UTF8.GetBytes(answer);
			pContext.Response.StatusCode = status;
			pContext.Response.ContentType = "application/json";
			pContext.Response.ContentLength64 = bytes.Length;
			pContext.Response.OutputStream.Write(bytes, 0, bytes.Length);
			pContext.Response.Close();
		}
		catch(Exception)
		{
			// The client went away.
		}
	}

	private int Answer(HttpListenerRequest pRequest, string pBody, out string pAnswer)
	{
		// The root answers anyone: it is where a connection check that a host map points here lands.
		if(pRequest.Url.AbsolutePath == "/")
		{
			pAnswer = "ok";
			return 200;
		}
		var appId = pRequest.Headers["X-Parse-Application-Id"];
		var restKey = pRequest.Headers["X-Parse-REST-API-Key"];
		if(appId == null || restKey == null || (mAppId != null && appId != mAppId) || (mRestKey != null && restKey != mRestKey))
		{
			pAnswer = "{\"error\":\"unauthorized\"}";
			return 401;
		}
		var path = pRequest.Url.AbsolutePath;
		var method = pRequest.HttpMethod;
		lock(mData)
		{
			if(method == "POST" && path == "/1/functions/SetString")
			{
				var args = JsonNode.Parse(pBody);
				Values((string)args["id"])[(string)args["key"]] = args["value"] == null ? "null" : args["value"].ToJsonString();
				Save();
				pAnswer = "{\"result\":\"ok\"}";
				return 200;
			}
			if(method == "POST" && path == "/1/functions/GetString")
			{
				var args = JsonNode.Parse(pBody);
				string value;
				if(Values((string)args["id"]).TryGetValue((string)args["key"], out value))
				{
					pAnswer = "{\"result\":" + value + "}";
					return 200;
				}
				// An error status, so the game's request reports an error and it takes its NoData branch.
				pAnswer = Error(141, "no data");
				return 400;
			}
			if(method == "POST" && path == "/1/users")
			{
				var fields = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(pBody);
				var user = new Dictionary<string, string>();
				foreach(var field in fields)
					user[field.Key] = field.Value.ValueKind == JsonValueKind.String ? field.Value.GetString() : field.Value.GetRawText();
				string username;
				// Only the username is checked, while Parse also refuses a sign-up without a
				// password, with code 201.
				if(!user.TryGetValue("username", out username) || username.Length == 0)
				{
					pAnswer = Error(200, "bad or missing username");
					return 400;
				}
				if(mData.users.ContainsKey(username))
				{
					pAnswer = Error(202, "username taken");
					return 400;
				}
				user["objectId"] = Guid.NewGuid().ToString("N").Substring(0, 10);
				user["createdAt"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
				user["sessionToken"] = "r:" + Guid.NewGuid().ToString("N");
				mData.users[username] = user;
				Save();
				pAnswer = JsonSerializer.Serialize(new { objectId = user["objectId"], createdAt = user["createdAt"], sessionToken = user["sessionToken"] });
				return 201;
			}
			if(method == "GET" && path == "/1/login")
			{
				var query = pRequest.QueryString;
				Dictionary<string, string> user;
				string password;
				if(query["username"] != null && mData.users.TryGetValue(query["username"], out user)
					&& user.TryGetValue("password", out password) && password == query["password"])
				{
					// Parse answers a login with a new session token and every user field except
					// the password, but this stub returns the sign-up token and these three fields
					// only.
					pAnswer = JsonSerializer.Serialize(new { objectId = user["objectId"], username = user["username"], sessionToken = user["sessionToken"] });
					return 200;
				}
				pAnswer = Error(101, "invalid login parameters");
				return 404;
			}
		}
		pAnswer = Error(404, "not found");
		return 404;
	}

	private Dictionary<string, string> Values(string pId)
	{
		Dictionary<string, string> values;
		if(!mData.values.TryGetValue(pId ?? string.Empty, out values))
			mData.values[pId ?? string.Empty] = values = new Dictionary<string, string>();
		return values;
	}

	private void Save()
	{
		if(mDataFile != null)
			File.WriteAllText(mDataFile, JsonSerializer.Serialize(mData, mJsonOptions));
	}

	private static string Error(int pCode, string pMessage)
	{
		return JsonSerializer.Serialize(new { code = pCode, error = pMessage });
	}
}

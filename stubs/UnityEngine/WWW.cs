// Stand-in for UnityEngine's WWW: real HTTP through HttpClient, but only to loopback hosts
// (127.0.0.0/8, localhost, ::1); any other host fails at once and nothing is sent.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient mClient = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task mTask;
		volatile bool mDone;
		byte[] mBytes;

		public string url { get; }
		public string error { get; private set; }
		public bool isDone => mDone;
		/// <summary>
		/// Jumps from 0 to 1 when the reply is done, while Unity reports fractional download
		/// progress.
		/// </summary>
		public float progress => mDone ? 1 : 0;
		public byte[] bytes => mBytes ?? new byte[0];
		public string text => mBytes == null ? "" : Encoding.UTF8.GetString(mBytes);
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
		/// <summary>
		/// Always a new blank 2x2 texture, whatever was downloaded, while Unity decodes the
		/// received image.
		/// </summary>
		public Texture2D texture => new Texture2D(2, 2);
		/// <summary>A yielding coroutine waits (in real time, up to the 30 s timeout) for the reply, then resumes.</summary>
		public override bool keepWaiting { get { mTask?.Wait(TimeSpan.FromSeconds(31)); return !mDone; } }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
			{
				Finish("Malformed URL: " + url);
				return;
			}
			string mapped;
			if (EngineLoop.hostMap.TryGetValue(uri.Host, out mapped))
				uri = new UriBuilder(uri) { Host = mapped.Split(':')[0], Port = int.Parse(mapped.Split(':')[1]) }.Uri;
			if (uri.DnsSafeHost != "localhost" && !(IPAddress.TryParse(uri.DnsSafeHost, out IPAddress ip) && IPAddress.IsLoopback(ip)))
			{
				Finish("Could not resolve host: " + uri.DnsSafeHost);
				return;
			}
			var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
			{
				foreach (var h in headers)
				{
					if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
					{
						request.Content.Headers.Remove(h.Key);
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
					else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			}
			mTask = Send(request);
		}

		async Task Send(HttpRequestMessage pRequest)
		{
			try
			{
				using (HttpResponseMessage response = await mClient.SendAsync(pRequest).ConfigureAwait(false))
				{
					mBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					var headers = new Dictionary<string, string>();
					headers["STATUS"] = string.Format("HTTP/{0} {1} {2}", response.Version, (int)response.StatusCode, response.ReasonPhrase);
					foreach (var h in response.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (var h in response.Content.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					responseHeaders = headers;
					Finish(response.IsSuccessStatusCode ? null : string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase));
				}
			}
			catch (Exception e)
			{
				Finish(e is TaskCanceledException ? "Request timeout" : e.Message);
			}
		}

		void Finish(string pError) { error = pError; mDone = true; }

		/// <summary>
		/// Empty here, so a running request carries on and still stores its reply, while Unity's
		/// Dispose stops and frees the request.
		/// </summary>
		public void Dispose() { }
	}

	public static partial class EngineLoop
	{
		/// <summary>
		/// Hosts that WWW sends to this machine instead, "host" to "127.0.0.1:port": a setting that points
		/// an address the code names at a stand-in here (env GAME_HOST_MAP, "host=127.0.0.1:port,...").
		/// A target that is not loopback still fails.
		/// </summary>
		public static readonly Dictionary<string, string> hostMap = ReadHostMap(Environment.GetEnvironmentVariable("GAME_HOST_MAP"));

		static Dictionary<string, string> ReadHostMap(string pSetting)
		{
			var map = new Dictionary<string, string>();
			foreach (string pair in (pSetting ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
				map[pair.Split('=')[0].Trim()] = pair.Split('=')[1].Trim();
			return map;
		}
	}
}

// Cloud key/value and accounts (J6): ParsePlayerPrefs and ParseUser through the game's Parse helper,
// against the cloud stand-in started on a free port.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A fresh world and the cloud stand-in with the game's keys; Parse points at it until Dispose.</summary>
public class LocalCloud : IDisposable
{
	public readonly CloudServer server;
	/// <summary>
	/// A field initializer runs before the constructor body, so mUrl holds the address Parse had
	/// before the redirect, and Dispose restores it.
	/// </summary>
	readonly string mUrl = Parse.baseUrl;

	public LocalCloud()
	{
		World.Fresh();
		server = CloudServer.Start(0, FBScoreSystem.Constansts.parse_APP_ID, FBScoreSystem.Constansts.parse_REST_Key);
		Parse.baseUrl = server.baseUrl;
	}

	public void Dispose()
	{
		server.Stop();
		Parse.baseUrl = mUrl;
	}
}

/// <summary>
/// xUnit builds a new instance for each test and disposes it afterwards, so every test gets its own
/// fresh world and server.
/// </summary>
public class CloudTests : LocalCloud
{
	readonly List<string> mGot = new List<string>();

	void Wait(int pCount)
	{
		// Blocks until at least pCount entries have reached mGot, and fails after 10 s.
		Assert.True(EngineLoop.RunUntil(() => mGot.Count >= pCount, 10f));
	}

	void Log(string pText, string pTrace, LogType pType)
	{
		mGot.Add(pText);
	}

	[Fact]
	public void Values_and_an_account_are_stored_on_the_cloud_and_read_back()
	{
		ParsePlayerPrefs.SetString("name", "Radish \"the first\"", (k, s) => mGot.Add(k + " " + s));
		ParsePlayerPrefs.SetFloat("speed", -1.5f, (k, s) => mGot.Add(k + " " + s));
		ParseUser.SignUp("alice", "secret", "alice@example.org");
		// Only the two Set callbacks count here, because SignUp adds nothing to mGot.
		Wait(2);
		ParsePlayerPrefs.GetString("name", "none", (k, v, s) => mGot.Add(v + " " + s));
		ParsePlayerPrefs.GetFloat("speed", 0f, (k, v, s) => mGot.Add(v + " " + s));
		// The sign-in's answer is collected from Unity's log, so Log is hooked only around Signin,
		// and that line becomes mGot[4].
		Application.logMessageReceived += Log;
		ParseUser.Signin("alice", "secret");
		Wait(5);
		Application.logMessageReceived -= Log;

		// (-1.5f) + " Success" formats the float in the current culture, the same way the callback
		// builds its text.
		Assert.Equal(new[] { "name Success", "speed Success", "Radish \"the first\" Success", (-1.5f) + " Success" }, mGot.GetRange(0, 4));
		Assert.Contains("\"username\":\"alice\"", mGot[4]);
		Assert.Contains("sessionToken", mGot[4]);
	}

	[Fact]
	public void A_float_of_zero_reads_back_as_zero()
	{
		ParsePlayerPrefs.SetFloat("speed", 0f, (k, s) => mGot.Add(k));
		Wait(1);
		ParsePlayerPrefs.GetFloat("speed", 7f, (k, v, s) => mGot.Add(v + " " + s));
		Wait(2);
		// mGot[0] is the Set callback's key. mGot[1] must read back 0, not the default of 7.
		Assert.Equal("0 Success", mGot[1]);
	}

	[Fact]
	public void A_missing_key_gives_the_default_and_an_unreachable_cloud_fails()
	{
		ParsePlayerPrefs.GetFloat("nothing", 7f, (k, v, s) => mGot.Add(v + " " + s));
		Wait(1);
		// Once the server stops, Set reports Failed and Get falls back to its default with NoData.
		server.Stop();
		ParsePlayerPrefs.SetString("name", "x", (k, s) => mGot.Add(s.ToString()));
		ParsePlayerPrefs.GetString("name", "none", (k, v, s) => mGot.Add(v + " " + s));
		Wait(3);
		Assert.Equal(new[] { "7 NoData", "Failed", "none NoData" }, mGot);
	}
}

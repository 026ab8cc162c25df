/*
 * Tests for the ad helpers: Chartboost interstitial and more-apps shows, the GBoost session start,
 * the Tapsmart panel buttons and the two cloud ad sample scenes. Each test starts from World.Fresh
 * with the recorded shows and SDK calls emptied and the cloud component's static delegate fields
 * set to null. Tests drive the engine with EngineLoop steps, timed runs and button clicks, then
 * compare what CBBinding and TapsmartManager recorded.
 */
using System;
using System.Collections.Generic;
using Chartboost;
using Tapsmart;
using UnityCloudInternal;
using UnityEngine;
using Xunit;

public class AdsTests : IDisposable
{
	public AdsTests()
	{
		World.Fresh();
		CBBinding.standInShown.Clear();
		TapsmartManager.standInCalls.Clear();
		// The cloud SDK's handlers are static: an earlier scene's must not answer for this one.
		foreach (var f in typeof(AdsComponent).GetFields())
			if (typeof(Delegate).IsAssignableFrom(f.FieldType))
				f.SetValue(null, null);
	}

	/// <summary>
	/// The constructor leaves the failure switches alone, so this is the only place a test that
	/// turned one on gets it back to false.
	/// </summary>
	public void Dispose()
	{
		CBBinding.standInFails = false;
		AdsComponent.standInFails = false;
	}

	[Fact]
	public void Chartboost_ads_show_then_close_and_report_each_once()
	{
		var interstitial = new List<ChartBoostHelper.eState>();
		var moreApps = new List<ChartBoostHelper.eState>();
		// Each show records its ad type in call order, and each callback must see exactly one SHOW
		// followed by one HIDE.
		ChartBoostHelper.ShowInstertitial(interstitial.Add);
		ChartBoostHelper.ShowMoreApps(moreApps.Add);

		Assert.Equal(new[] { "interstitial", "moreApps" }, CBBinding.standInShown);
		Assert.Contains("Default", CBBinding.standInCached);
		var shownAndHidden = new[] { ChartBoostHelper.eState.SHOW, ChartBoostHelper.eState.HIDE };
		Assert.Equal(shownAndHidden, interstitial);
		Assert.Equal(shownAndHidden, moreApps);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void A_chartboost_call_reports_only_its_own_ad_after_shown_and_failed_ones(bool pMoreApps)
	{
		var calls = new List<ChartBoostHelper.eState>[] { new List<ChartBoostHelper.eState>(), new List<ChartBoostHelper.eState>(), new List<ChartBoostHelper.eState>() };
		for (int i = 0; i < 3; i++)
		{
			// Only the second of three calls fails. Call 1 must get FAIL alone, and calls 0 and 2
			// must each get SHOW then HIDE, so neither a shown ad nor a failed one adds states to
			// a later callback.
			CBBinding.standInFails = i == 1;
			if (pMoreApps)
				ChartBoostHelper.ShowMoreApps(calls[i].Add);
			else
				ChartBoostHelper.ShowInstertitial(calls[i].Add);
		}
		Assert.Equal(new[] { ChartBoostHelper.eState.SHOW, ChartBoostHelper.eState.HIDE }, calls[0]);
		Assert.Equal(new[] { ChartBoostHelper.eState.FAIL }, calls[1]);
		Assert.Equal(calls[0], calls[2]);
	}

	[Fact]
	public void GBoost_starts_one_kept_session_and_later_inits_answer_at_once()
	{
		// Clearing mIsInit makes the first Init do the full setup. The second Init, after a level
		// load and one step, must answer Success without a second SetCountry or StartSession, and
		// the gboost object must still exist after the load.
		World.SetStatic(typeof(GBoostHelper), "mIsInit", false);
		var results = new List<SessionStartResult>();
		GBoostHelper.Init(results.Add);
		Application.LoadLevel("Mainmenu");
		EngineLoop.Step();
		GBoostHelper.Init(results.Add);

		Assert.Equal(new[] { "SetCountry XX", "StartSession" }, TapsmartManager.standInCalls);
		Assert.Equal(new[] { SessionStartResult.Success, SessionStartResult.Success }, results);
		Assert.NotNull(GameObject.Find("gboost"));
	}

	[Fact]
	public void The_tapsmart_panel_buttons_reach_the_ad_sdk()
	{
		World.Create<TSManager>("TSManager");
		EngineLoop.Step();
		// The expected list follows button order, with SetCountry XX recorded ahead of
		// StartSession.
		foreach (string label in new[] { "Start Session", "Icon w/ offset", "Show Medium", "Hide Medium", "Show Fullpage" })
			EngineLoop.ClickButton(label);
		EngineLoop.Step();

		Assert.Equal(new[] { "SetCountry XX", "StartSession", "ShowIcon TOP_LEFT 0 0", "ShowMedium", "HideMedium", "ShowFullpage" },
			TapsmartManager.standInCalls);
	}

	[Fact]
	public void The_basic_cloud_sample_shows_an_interstitial_then_loads_its_next_scene()
	{
		World.Create<BasicExampleScene>("Scene");
		// Nothing may load in the first 0.9 seconds, and the next scene must load within another
		// 0.3, so the load falls between 0.9 and 1.2 seconds.
		EngineLoop.RunSeconds(0.9f);
		Assert.Empty(EngineLoop.loadedLevels);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "BasicNextScene", 0.3f));
	}

	[Fact]
	public void The_advanced_cloud_sample_waits_to_show_then_loads_its_next_scene_after_the_hide()
	{
		World.Create<AdvancedExampleScene>("Scene");
		// Same window shifted by a second: the load must fall between 1.9 and 2.2 seconds, and
		// Time.timeScale must read 1 afterwards.
		EngineLoop.RunSeconds(1.9f);
		Assert.Empty(EngineLoop.loadedLevels);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "AdvancedNextScene", 0.3f));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void The_advanced_cloud_sample_stays_when_the_session_fails()
	{
		// Three seconds is longer than the 2.2 that the passing run needs, so a scene load here
		// would show up.
		AdsComponent.standInFails = true;
		World.Create<AdvancedExampleScene>("Scene");
		EngineLoop.RunSeconds(3);
		Assert.Empty(EngineLoop.loadedLevels);
	}
}

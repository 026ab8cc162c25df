/*
 * Drives the main menu start-up through the engine loop. Each MenuTests case starts from
 * World.Fresh and seeds player data, preferences or static flags. It then builds the scene with
 * MenuScene.Build, waits for a given page to become current and taps that page's buttons through
 * the camera. The expected sequence is a Facebook prompt or a pending complete dialog, then one
 * dialog per unlocked feature, then the daily reward, then the map. Both classes tear down through
 * MenuScene.Clear, and SoundTests finds audio sources by clip name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit calls Dispose after each test, so every scene a test builds is ended before the next one
/// starts.
/// </summary>
public class MenuTests : System.IDisposable
{
	public void Dispose()
	{
		MenuScene.Clear();
	}

	[Fact]
	public void Intro_starts_music_and_analytics_and_the_first_game_gets_the_map_and_battle_tutorial()
	{
		World.Fresh(1280, 720);
		// Both recorded call lists are emptied so the asserts below see only what this intro run
		// adds.
		FlurryAgent.standInCalls.Clear();
		Chartboost.CBBinding.standInShown.Clear();
		Camera cam = World.UICamera();
		World.Create<IntroScene>("IntroScene");
		World.Button<LoadMainmenu>(Vector3.zero);
		EngineLoop.Step();
		Assert.True(SoundTests.Source("market_square").isPlaying);
		Assert.Contains("onStartSession YOUR_FLURRY_API_KEY", FlurryAgent.standInCalls);

		// After a second, the tap at the origin hits the LoadMainmenu button placed there, and the
		// level change is polled for up to five seconds.
		EngineLoop.RunSeconds(1);
		World.Tap(cam, Vector3.zero);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Mainmenu_HDPI", 5f));

		// The menu objects come from MenuScene.Build once the level name reports Mainmenu_HDPI.
		MenuScene.Build();
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage == MenuScene.map, 5f));
		Assert.True(MenuScene.bar.animation.isPlaying);
		Assert.Equal(new[] { "interstitial" }, Chartboost.CBBinding.standInShown);
		StartBattleTutorial tutorial = Object.FindObjectOfType<StartBattleTutorial>();
		// On a first game the tutorial targets only the active map location, stage 0, and the
		// panner stays disabled.
		Assert.Equal(new tkButton[] { MapLocation.active }, tutorial.mTargetButtons);
		Assert.Equal(0, MapLocation.active.stageNum);
		Assert.False(MenuScene.panner.enabled);
	}

	/// <summary>A returning player (stage 1 reached) with pFeatures just unlocked.</summary>
	static Mainmenu LaterGame(params string[] pFeatures)
	{
		World.Fresh();
		// Reaching stage 1 is what separates these runs from the intro test, which gets the battle
		// tutorial.
		PlayerData.defaultData.lastUnlockedStage = 1;
		foreach (string f in pFeatures)
			GameUtility.UnlockFeature(f);
		return MenuScene.Build();
	}

	/// <summary>
	/// Taps through the menu camera at the button's world position, so the button needs a collider
	/// under that point.
	/// </summary>
	static void Tap(Component pButton)
	{
		World.Tap(MenuScene.camera, pButton.transform.position);
	}

	[Fact]
	public void A_later_game_shows_a_dialog_per_unlocked_feature_then_the_map()
	{
		LaterGame("dic");
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is DialogBox, 3f));
		DialogBox dialog = (DialogBox)Page.currentPage;
		Assert.Equal("DICTIONARY UNLOCKED", dialog.mTitle.text);
		// While the unlock dialog is current the map component stays disabled; Ok re-enables it
		// along with the panner.
		Assert.False(MenuScene.map.enabled);

		Tap(dialog.mOk);
		Assert.Same(MenuScene.map, Page.currentPage);
		Assert.True(MenuScene.map.enabled);
		Assert.True(MenuScene.panner.enabled);
		Assert.Null(Object.FindObjectOfType<StartBattleTutorial>());
	}

	[Fact]
	public void The_facebook_prompt_comes_once_before_the_feature_dialogs()
	{
		// mIsFBAsked is static, and rebuilding Mainmenu below without resetting it must not show
		// the prompt again.
		World.SetStatic(typeof(Mainmenu), "mIsFBAsked", false);
		LaterGame("upgrades", "fbConnect");
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is FBNotification, 3f));
		FBNotification prompt = (FBNotification)Page.currentPage;
		Assert.Equal("Connect with friends?", prompt.mMsg.text);

		Tap(prompt.mClose);
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is DialogBox, 3f));
		Tap(((DialogBox)Page.currentPage).mOk);
		Assert.Same(MenuScene.map, Page.currentPage);

		// Destroy takes effect at the end of the frame, so one step runs before the new Mainmenu
		// is created.
		Object.Destroy(MenuScene.menu.gameObject);
		EngineLoop.Step();
		World.Create<Mainmenu>("Mainmenu");
		EngineLoop.RunSeconds(2);
		Assert.Null(Object.FindObjectOfType<FBNotification>());
	}

	[Fact]
	public void The_daily_reward_comes_before_the_map()
	{
		World.Fresh();
		PlayerData.defaultData.lastUnlockedStage = 1;
		PlayerPrefs.SetInt("rewards", 1);
		MenuScene.Build();
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is DailyRewards, 3f));

		Tap(((DailyRewards)Page.currentPage).mOk);
		Assert.Same(MenuScene.map, Page.currentPage);
		Assert.Equal(1, PlayerData.defaultData.totalLogin);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void The_daily_reward_stays_after_the_complete_and_feature_dialogs_or_an_offline_facebook_prompt(bool pWon)
	{
		World.Fresh();
		PlayerData.defaultData.lastUnlockedStage = 1;
		// The true case unlocks the reward by adding to unlockedFeatures directly and queues a
		// complete dialog; the false case sets the fbConnect pref instead, so an offline prompt
		// comes first.
		PlayerPrefs.SetInt(pWon ? "rewards" : "fbConnect", 1);
		if (pWon)
		{
			GameUtility.unlockedFeatures.Add("rewards");
			CompleteDialog.showDialog = true;
		}
		else
			PlayerPrefs.SetInt("rewards", 1);
		MenuScene.Build();
		if (pWon)
		{
			Assert.True(EngineLoop.RunUntil(() => Page.currentPage is CompleteDialog, 3f));
			CompleteDialog complete = (CompleteDialog)Page.currentPage;
			Assert.True(EngineLoop.RunUntil(() => complete.mConfirm.activeSelf, 3f));
			Tap(complete.mConfirm.GetComponentInChildren<Button_ClosePlayDialog>());
		}
		else
		{
			Assert.True(EngineLoop.RunUntil(() => Page.currentPage is FBNotification, 3f));
			Tap(((FBNotification)Page.currentPage).mOk);
		}
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is DialogBox, 3f));
		Tap(((DialogBox)Page.currentPage).mOk);
		EngineLoop.RunSeconds(1);
		DailyRewards rewards = Assert.IsType<DailyRewards>(Page.currentPage);

		Tap(rewards.mOk);
		Assert.Same(MenuScene.map, Page.currentPage);
		World.Restart();
		// Experience is read after World.Restart, so 600 must have been saved with the player.
		Assert.Equal(600, PlayerData.defaultData.experience);
	}

	[Fact]
	public void Unlocking_the_lotto_leads_to_the_lotto_page()
	{
		LaterGame("fusion", "lotto");
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is DialogBox, 3f));
		Tap(((DialogBox)Page.currentPage).mOk);
		// Two features are unlocked, yet one Ok already leaves the LottoPage current.
		Assert.IsType<LottoPage>(Page.currentPage);
	}

	[Fact]
	public void A_pending_complete_dialog_comes_before_the_feature_dialogs()
	{
		LaterGame("upgrades");
		CompleteDialog.showDialog = true;
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is CompleteDialog, 3f));
		CompleteDialog complete = (CompleteDialog)Page.currentPage;
		Assert.True(EngineLoop.RunUntil(() => complete.mConfirm.activeSelf, 3f));

		Tap(complete.mConfirm.GetComponentInChildren<Button_ClosePlayDialog>());
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is DialogBox, 3f));
		Assert.False(CompleteDialog.showDialog);
	}

	[Fact]
	public void A_new_feature_marks_its_bar_button_until_the_first_click()
	{
		LaterGame("dic");
		Transform button = MenuScene.bar.mDictionary.transform;
		Assert.Equal("NewLabel(Clone)", button.GetChild(0).name);

		World.Tap(MenuScene.camera, button.position);
		Assert.Equal(0, button.childCount);
		// The first tap removes the NewLabel marker and leaves onClick null.
		Assert.Null(button.GetComponent<tkButton>().onClick);
	}
}

public class SoundTests : System.IDisposable
{
	public void Dispose()
	{
		MenuScene.Clear();
	}

	/// <summary>
	/// SingleOrDefault gives null when no source has the clip and throws if two do; the music
	/// replacement test relies on the null.
	/// </summary>
	internal static AudioSource Source(string pClip)
	{
		return Object.FindObjectsOfType<AudioSource>().SingleOrDefault(s => s.clip != null && s.clip.name == pClip);
	}

	[Fact]
	public void The_menu_plays_its_music_and_a_locked_stage_pops_when_pressed()
	{
		World.Fresh();
		MenuScene.Build();
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage == MenuScene.map, 5f));
		Assert.True(Source("market_square").isPlaying);
		Assert.True(Source("market_square").loop);
		MapLocation locked = Object.FindObjectsOfType<MapLocation>().First(m => m.stageNum == 1);

		World.Tap(MenuScene.camera, locked.transform.position);
		Assert.True(Source("pop").isPlaying);
		Assert.IsNotType<PlayDialog>(Page.currentPage);
	}

	[Fact]
	public void The_next_music_replaces_the_last_and_an_empty_name_stops_it()
	{
		World.Fresh();
		SoundManager.PlayBGMusic(true, "market_square");
		SoundManager.PlayBGMusic(true, "quirky_little_tale");
		Assert.Null(Source("market_square"));
		Assert.True(Source("quirky_little_tale").isPlaying);

		SoundManager.PlayBGMusic(true, string.Empty);
		Assert.False(Source("quirky_little_tale").isPlaying);
	}

	[Fact]
	public void An_effect_player_plays_its_clip_at_a_pitch_near_one()
	{
		World.Fresh();
		GameObject unit = new GameObject("Unit");
		SFXPlayer varied = SoundManager.AddSFX(unit, "pain", true);
		SFXPlayer plain = SoundManager.AddSFX(unit, "punch", false);
		varied.Play();
		plain.Play();
		Assert.Equal("pain", varied.mClip.name);
		// The index checks assume GetComponents returns the sources in the order AddSFX added
		// them: varied first, plain second.
		AudioSource[] sources = unit.GetComponents<AudioSource>();
		Assert.InRange(sources[0].pitch, 0.9f, 1.1f);
		Assert.Equal(1f, sources[1].pitch);
	}
}

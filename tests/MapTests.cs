/*
 * Drives the world map and the stage dialog on the main menu that MenuScene builds, from marker
 * layout through taps, pans and dialogs to the battle or tutorial level that gets loaded. Later
 * sets the reached stage and clears unlocked features; Menu builds the menu and waits for the map
 * page; Open taps a marker and waits for the dialog's confirm part. MapOnly turns off the UI
 * manager's raycast so touches reach markers through the map. Dispose runs Clean so static
 * score-system and login state do not pass into the next test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>World map (J10) and stage dialog into battle (J11), on the main menu of MenuScene.</summary>
public class MapTests : IDisposable
{
	/// <summary>A later game at stage pReached with no dialog due (after World.Fresh and the saved state).</summary>
	internal static void Later(int pReached)
	{
		PlayerData.defaultData.lastUnlockedStage = pReached;
		// Features unlocked by an earlier test's tutorial would change which dialogs this test
		// meets.
		GameUtility.unlockedFeatures.Clear();
	}

	/// <summary>The main menu of a later game, ended on the map.</summary>
	static void Menu(int pReached)
	{
		Later(pReached);
		MenuScene.Build();
		// A wait that times out fails the test here, not at a later tap.
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage == MenuScene.map, 5f));
	}

	internal static MapLocation Marker(int pStage)
	{
		// Single throws unless exactly one marker has the number, so a missing or doubled marker
		// fails at the lookup.
		return UnityEngine.Object.FindObjectsOfType<MapLocation>().Single(m => m.stageNum == pStage);
	}

	internal static void Tap(Component pTarget)
	{
		World.Tap(MenuScene.camera, pTarget.transform.position);
	}

	/// <summary>Taps pStage's marker and waits for the dialog's battle part.</summary>
	static PlayDialog Open(int pStage)
	{
		Tap(Marker(pStage));
		PlayDialog dialog = (PlayDialog)Page.currentPage;
		// Waiting here lets callers tap Battle or Close on the returned dialog straight away.
		Assert.True(EngineLoop.RunUntil(() => dialog.mConfirm.activeSelf, 2f));
		return dialog;
	}

	/// <summary>In the game the UI manager's ray misses the markers and Map forwards touches to them;
	/// MenuScene has one camera for both, so the UI manager is made to miss everything.</summary>
	static void MapOnly()
	{
		// A layer mask of 0 selects no layers, so every UI raycast misses.
		tk2dUIManager.Instance.raycastLayerMask = 0;
	}

	/// <summary>Logs out and drops the score-system waits of the markers, so no later test meets them.</summary>
	internal static void Clean()
	{
		// onInitialized is set to null to drop the callbacks the markers queued, and both login
		// flags go false.
		World.SetStatic(typeof(FBScoreSystem.FBScoreSystem), "onInitialized", null);
		World.SetStatic(typeof(FacebookAndroid), "mSessionValid", false);
		World.SetStatic(typeof(TwitterAndroid), "mLoggedIn", false);
	}

	public void Dispose()
	{
		Clean();
	}

	[Fact]
	public void The_map_lays_out_a_marker_per_stage_with_locks_stars_and_the_current_stage()
	{
		World.Fresh();
		// Stages 1.1 and 1.2 are cleared with 3 and 1 stars, with a valid Facebook session. With
		// lastUnlockedStage 2, markers 0 to 2 are unlocked, marker 2 is current, and two avatars
		// show, one per cleared stage.
		PlayerData.defaultData.SetProgress("1.1", new StageProgress { id = "1.1", stars = 3 });
		PlayerData.defaultData.SetProgress("1.2", new StageProgress { id = "1.2", stars = 1 });
		World.SetStatic(typeof(FacebookAndroid), "mSessionValid", true);
		Menu(2);

		MapLocation[] marks = UnityEngine.Object.FindObjectsOfType<MapLocation>().OrderBy(m => m.stageNum).ToArray();
		Assert.Equal("1 2 3 4 5 6 7 8", string.Join(" ", marks.Select(m => m.mText.text)));
		Assert.Equal(new[] { true, true, true, false, false, false, false, false }, marks.Select(m => m.isUnlocked));
		Assert.Equal(new[] { 3, 1, 0, 0, 0, 0, 0, 0 }, marks.Select(m => m.star));
		Assert.Same(marks[2], MapLocation.active);
		Assert.Equal("current_stage", ((VegewarLocation)marks[2]).mAnimation.animationName);
		Assert.NotNull(marks[2].transform.Find("Spine/Arrow(Clone)"));
		Assert.NotNull(marks[0].transform.Find("Spine/Stars3(Clone)"));
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<MeshRenderer>().Count(r => r.name == "Avatar(Clone)"));

		// Two segments 20 wide from -10, less half the view; the view starts on the current stage.
		float half = 5 * 1280 / 720f;
		// Here half is 5 × 1280 / 720 ≈ 8.889, so mMin ≈ -1.111 and mMax ≈ 21.111, keeping the
		// view inside the two segments from -10 to 30.
		Assert.Equal(-10 + half, MenuScene.panner.mMin, 3);
		Assert.Equal(30 - half, MenuScene.panner.mMax, 3);
		Assert.Equal(marks[2].transform.position.x, MenuScene.camera.transform.position.x, 3);

		EngineLoop.RunSeconds(2);
		// After two seconds each of the first four markers runs its own animation, and the current
		// one keeps current_stage.
		Assert.Equal(new[] { "sunflower", "seed", "current_stage", "pot" }, marks.Take(4).Select(m => ((VegewarLocation)m).mAnimation.animationName));
	}

	[Fact]
	public void With_every_stage_cleared_the_map_starts_at_its_end_and_the_complete_dialogs_battle_returns_to_it()
	{
		World.Fresh();
		// With every stage reached there is no active marker and the camera starts at mMax. The
		// complete dialog set for the last stage opens, and its Battle button must lead back to
		// the map without loading a level.
		Later(GameDatabase.active.stageList.Length);
		CompleteDialog.showDialog = true;
		CompleteDialog.lastLevel = GameDatabase.active.stageList.Length - 1;
		MenuScene.Build();
		Assert.Null(MapLocation.active);
		Assert.Equal(MenuScene.panner.mMax, MenuScene.camera.transform.position.x, 3);

		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is CompleteDialog, 3f));
		CompleteDialog complete = (CompleteDialog)Page.currentPage;
		Assert.True(EngineLoop.RunUntil(() => complete.mConfirm.activeSelf, 3f));
		Tap(complete.mConfirm.transform.Find("Battle"));
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage == MenuScene.map, 3f));
		EngineLoop.RunSeconds(1);
		Assert.Empty(EngineLoop.loadedLevels);
	}

	[Theory]
	[InlineData(2, true)]
	[InlineData(3, false)]
	public void Only_an_unlocked_marker_opens_its_stage_dialog(int pStage, bool pOpens)
	{
		World.Fresh();
		Menu(2);
		MapOnly();
		Tap(Marker(pStage));

		Assert.Equal(pOpens, Page.currentPage is PlayDialog);
		// A locked marker plays the pop sound and opens nothing. An unlocked one opens a dialog
		// titled with its stage number plus one: stage 2 gives "3".
		Assert.Equal(!pOpens, UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(s => s.clip != null && s.clip.name == "pop" && s.isPlaying));
		if (pOpens)
			Assert.Equal((pStage + 1).ToString(), ((PlayDialog)Page.currentPage).mTitle.text);
	}

	[Fact]
	public void After_a_cancelled_touch_the_next_tapped_marker_opens_its_stage_dialog()
	{
		World.Fresh();
		Menu(2);
		MapOnly();
		Vector3 p = MenuScene.camera.WorldToScreenPoint(Marker(2).transform.position);
		// Began then Canceled on one marker opens nothing and must not block the next tap: tapping
		// marker 1 then opens the dialog titled 2.
		EngineLoop.Touch(p, TouchPhase.Began);
		EngineLoop.Touch(p, TouchPhase.Canceled);
		EngineLoop.Step(3);
		Assert.Same(MenuScene.map, Page.currentPage);

		Tap(Marker(1));
		Assert.Equal("2", ((PlayDialog)Page.currentPage).mTitle.text);
	}

	[Fact]
	public void A_drag_across_a_marker_pans_the_map_and_opens_nothing()
	{
		World.Fresh();
		Menu(2);
		MapOnly();
		float x = MenuScene.camera.transform.position.x;
		Vector3 from = MenuScene.camera.WorldToScreenPoint(Marker(2).transform.position);
		// A 400-pixel leftward drag in five moves, starting on a marker, moves the camera right by
		// more than one unit and must not count as a tap.
		EngineLoop.Drag(from, from - new Vector3(400, 0, 0), 5);
		EngineLoop.Step(10);

		Assert.Same(MenuScene.map, Page.currentPage);
		Assert.True(MenuScene.camera.transform.position.x > x + 1);
	}

	[Fact]
	public void Closing_the_stage_dialog_returns_to_the_map()
	{
		World.Fresh();
		Menu(2);
		bool closed = false;
		// mOnClose is a static hook; the Close button must call it and make the map the current
		// page again.
		PlayDialog.mOnClose = delegate { closed = true; };
		PlayDialog dialog = Open(2);
		Tap(dialog.mConfirm.transform.Find("Close"));

		Assert.Same(MenuScene.map, Page.currentPage);
		Assert.True(closed);
	}

	[Fact]
	public void The_start_battle_tutorial_does_not_come_back_after_its_battle()
	{
		World.Fresh();
		// Later(0) gives a fresh game where the start battle tutorial appears, and its Battle
		// button loads the tutorial scene. Once stage 0 is cleared, the tutorial object must not
		// come back.
		Later(0);
		MenuScene.Build();
		Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<StartBattleTutorial>() != null, 5f));
		Tap(Open(0).mConfirm.transform.Find("Battle"));
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "TutorialScene_HDPI", 5f));

		PlayerData.defaultData.lastUnlockedStage = 1;
		MenuScene.Build();
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage == MenuScene.map, 5f));
		Tap(Open(1).mConfirm.transform.Find("Close"));
		Assert.Null(UnityEngine.Object.FindObjectOfType<StartBattleTutorial>());
	}

	[Fact]
	public void The_battle_button_of_a_stage_dialog_loads_the_battle_level()
	{
		World.Fresh();
		// Menu(4) unlocks stage 4 so its marker opens; the default energy is enough here, unlike
		// the energy row of the next test.
		Menu(4);
		PlayDialog dialog = Open(4);
		Tap(dialog.mConfirm.transform.Find("Battle"));

		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "TowerDefenseGameplay_HDPI", 5f));
		Assert.Equal(4, TowerDefenseGameplay.stageNum);
		Assert.Equal("1.5", TowerDefenseGameplay.stageData.id);
	}

	/// <summary>Short of energy (Cancel_Ok), or the fusion prompt before stage index 3 (fusion_tuto unset).</summary>
	[Theory]
	[InlineData(4, 2, "BATTLE")]
	[InlineData(3, 20, "FUSION")]
	public void The_battle_button_opens_a_dialog_instead_of_the_battle(int pStage, int pEnergy, string pTitle)
	{
		World.Fresh();
		// Row 1: stage 4 with 2 energy gets the BATTLE dialog, which has a close button. Row 2:
		// stage 3 with 20 energy gets FUSION, because fusion_tuto is not set; that dialog has no
		// close button.
		PlayerData.defaultData.energy = pEnergy;
		Menu(pStage);
		PlayDialog dialog = Open(pStage);
		Tap(dialog.mConfirm.transform.Find("Battle"));

		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is DialogBox, 1f));
		DialogBox box = (DialogBox)Page.currentPage;
		Assert.Equal(pTitle, box.mTitle.text);
		Assert.Equal(pTitle == "BATTLE", box.mClose != null);
		// A second later neither case has loaded a level.
		EngineLoop.RunSeconds(1);
		Assert.Empty(EngineLoop.loadedLevels);
	}

	[Fact]
	public void Cancelling_the_energy_dialog_opens_the_store()
	{
		World.Fresh();
		// With 2 energy the battle is refused. After a 0.2 s wait, tapping the dialog's mClose
		// must leave a page assignable to Store.
		PlayerData.defaultData.energy = 2;
		Menu(4);
		Tap(Open(4).mConfirm.transform.Find("Battle"));
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is DialogBox, 1f));
		EngineLoop.RunSeconds(0.2f);
		Tap(((DialogBox)Page.currentPage).mClose);
		EngineLoop.Step(2);
		Assert.IsAssignableFrom<Store>(Page.currentPage);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(3)]
	public void The_tutorial_stages_load_the_tutorial_level(int pStage)
	{
		World.Fresh();
		Camera cam = World.UICamera();
		// No menu is built: a lone Button_StartGameplay at the origin is enough. stageToStart 1 or
		// 3 loads the tutorial level with stageNum 0 or 2, one less than stageToStart.
		World.Button<Button_StartGameplay>(Vector3.zero, delegate(Button_StartGameplay b) { b.stageToStart = pStage; });
		World.Tap(cam, Vector3.zero);

		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "TutorialScene_HDPI", 5f));
		Assert.Equal(pStage - 1, TowerDefenseGameplay.stageNum);
	}
}

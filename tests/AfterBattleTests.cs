/*
 * Tests of the stage-complete dialog shown on return to the main menu: the award text, a beaten
 * friend's notice shown before the award, and sharing the win to Facebook and Twitter. Won builds
 * that menu state by storing stage 1.1's progress in the default player data and in
 * TowerDefenseGameplay's statics, setting CompleteDialog's static flags and building the menu,
 * then runs frames until the dialog is the current page. Dispose leaves cleanup to MapTests.Clean.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>After-battle dialogs (J21): back on the main menu after stage 0 was won with 600 points
/// and 2 stars, as TowerDefenseGameplay.Gameover leaves it.</summary>
public class AfterBattleTests : IDisposable
{
	static CompleteDialog Won(string pBeatenUser = "")
	{
		World.Fresh();
		StageProgress progress = new StageProgress { id = "1.1", points = 600, stars = 2 };
		PlayerData.defaultData.SetProgress("1.1", progress);
		World.SetStatic(typeof(TowerDefenseGameplay), "mStageNum", 0);
		World.SetStatic(typeof(TowerDefenseGameplay), "mStageProgress", progress);
		MapTests.Later(1);
		CompleteDialog.showDialog = true;
		CompleteDialog.lastLevel = 0;
		CompleteDialog.userBeat = pBeatenUser;
		MenuScene.Build();
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is CompleteDialog, 5f));
		return (CompleteDialog)Page.currentPage;
	}

	public void Dispose()
	{
		MapTests.Clean();
	}

	[Fact]
	public void A_won_stage_shows_its_award_then_the_map_returns()
	{
		CompleteDialog dialog = Won();
		// 600 is the points value Won stored for the stage.
		Assert.Equal("50XP", dialog.mCompleteObject.mExp.text);
		Assert.Equal("600", dialog.mCompleteObject.mPoints.text);
		Assert.True(EngineLoop.RunUntil(() => dialog.mConfirm.activeSelf, 2f));

		MapTests.Tap(dialog.mConfirm.transform.Find("Close"));
		// Comparing with null uses UnityEngine.Object's equality, so this waits until the dialog
		// object has been destroyed.
		Assert.True(EngineLoop.RunUntil(() => dialog == null, 2f));
		Assert.Same(MenuScene.map, Page.currentPage);
		Assert.True(MenuScene.bar.animation.isPlaying);
		Assert.False(CompleteDialog.showDialog);
	}

	[Fact]
	public void A_beaten_friend_is_shown_before_the_award()
	{
		CompleteDialog dialog = Won("friend");
		Assert.True(EngineLoop.RunUntil(() => dialog.mBeatDialog.gameObject.activeSelf, 2f));
		// While the friend notice is up, the award panel must stay hidden.
		Assert.False(dialog.mCompleteObject.gameObject.activeSelf);

		MapTests.Tap(dialog.mBeatDialog.mClose);
		Assert.False(dialog.mBeatDialog.gameObject.activeSelf);
		Assert.Equal("50XP", dialog.mCompleteObject.mExp.text);
		Assert.True(EngineLoop.RunUntil(() => dialog.mConfirm.activeSelf, 2f));
	}

	[Fact]
	public void Sharing_the_victory_posts_it_and_closes_the_dialog()
	{
		CompleteDialog dialog = Won();
		// Both social sessions are marked as logged in before the share is tapped.
		World.SetStatic(typeof(FacebookAndroid), "mSessionValid", true);
		World.SetStatic(typeof(TwitterAndroid), "mLoggedIn", true);
		Facebook.standInPosts.Clear();
		TwitterAndroid.standInTweets.Clear();
		Assert.True(EngineLoop.RunUntil(() => dialog.mConfirm.activeSelf, 2f));

		MapTests.Tap(dialog.mShareButton);
		// Level 1 in the message comes from stage index 0, and 2 stars from the progress set in
		// Won.
		Assert.Equal(("me/feed", "finished level 1 with 2 stars in Vegewars!"), Facebook.standInPosts.Select(p => (p.path, (string)p.parameters["message"])).Single());
		Assert.Equal("finished level 1 with 2 stars in Vegewars!", TwitterAndroid.standInTweets.Single().text);
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage == MenuScene.map, 2f));
	}
}

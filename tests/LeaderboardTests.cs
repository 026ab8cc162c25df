/*
 * Checks the stage boards end to end. Scores are set through FBScoreSystem profiles and kept on a
 * CloudServer started for each test, then read back by PlayDialog's HighscoreView, by map markers
 * and by the complete dialog. The constructor resets the world, logs out of Facebook,
 * uninitialises the score system and points Parse.baseUrl at the new server. Dispose restores the
 * URL, stops the server and sets the user id back to the device id. xUnit builds a new instance
 * for each test, so each test starts on an empty server.
 */
using System;
using System.Linq;
using FBScoreSystem;
using UnityEngine;
using Xunit;

/// <summary>The stage boards, kept on the cloud stand-in through the game's Parse helper.</summary>
public class LeaderboardTests : IDisposable
{
	readonly CloudServer mCloud;
	/// <summary>
	/// Field initialisers run before the constructor body, so this holds the URL from before the
	/// constructor changes it, for Dispose to restore.
	/// </summary>
	readonly string mUrl = Parse.baseUrl;

	public LeaderboardTests()
	{
		World.Fresh();
		FacebookAndroid.logout();
		FBScoreSystem.FBScoreSystem.UnInit();
		mCloud = CloudServer.Start();
		Parse.baseUrl = mCloud.baseUrl;
	}

	public void Dispose()
	{
		Parse.baseUrl = mUrl;
		mCloud.Stop();
		FacebookAndroid.logout();
		FBScoreSystem.FBScoreSystem.userid = SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>Player pId, logged in to Facebook as pName, sets a score and logs out.</summary>
	static void Play(string pId, string pName, string pStage, int pScore)
	{
		// The id is set before the login and put back after logout, so Score's "me" is stored
		// under pId and the rest of the test uses the device id again.
		FBScoreSystem.FBScoreSystem.userid = pId;
		FacebookAndroid.standInUserName = pName;
		PlayerPrefs.SetInt("fblog", 0);
		SocialTests.Online("FacebookLogin", false, null);
		Score("me", pStage, pScore);
		FacebookAndroid.logout();
		FBScoreSystem.FBScoreSystem.userid = SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>Sets a user's best score as a won battle does, and waits for the cloud.</summary>
	internal static void Score(string pUser, string pStage, int pScore)
	{
		FBScoreSystem.FBScoreSystem.RetrieveProfile(pUser).SetScore(pStage, pScore);
		// Four steps give the cloud request time to finish; the tests count on that rather than
		// waiting for a result.
		EngineLoop.Step(4);
	}

	static MapLocation Marker(int pStage)
	{
		return World.Create<MapLocation>("Stage" + pStage, delegate(MapLocation m)
		{
			m.stageNum = pStage;
			m.gameObject.AddComponent<tk2dUIItem>();
			m.mText = m.gameObject.AddComponent<tk2dTextMesh>();
		});
	}

	/// <summary>The pChild label of each board row, top first.</summary>
	static string[] Rows(string pChild)
	{
		// Rows come in child order, the board's display order. Transform.Find returns null for a
		// missing child, so the GetComponent call that follows throws.
		Transform content = GameObject.FindObjectOfType<HighscoreView>().transform.Find("ScrollableArea/Content");
		return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).Find(pChild).GetComponent<tk2dTextMesh>().text).ToArray();
	}

	[Fact]
	public void Scores_set_after_battles_fill_the_stage_board_best_first()
	{
		string stage = GameDatabase.active.stageList[0].id;
		Score("ann", stage, 500);
		Score("me", stage, 300);
		Score("bob", stage, 100);
		Score("cid", stage, 50);

		PlayDialog.Show(0);
		EngineLoop.Step(4);
		// "me" is shown as You at its rank, and its row background uses the highscore_owner
		// sprite.
		Assert.Equal(new[] { "1st", "2nd", "3rd", "4th" }, Rows("number"));
		Assert.Equal(new[] { "500", "300", "100", "50" }, Rows("score"));
		Assert.Equal("You", Rows("name")[1]);
		Transform mine = GameObject.FindObjectOfType<HighscoreView>().transform.Find("ScrollableArea/Content").GetChild(1);
		Assert.Equal("highscore_owner", mine.Find("BG").GetComponent<tk2dSprite>().spriteName);
	}

	[Fact]
	public void A_board_filled_again_while_shown_keeps_one_row_per_player()
	{
		string stage = GameDatabase.active.stageList[0].id;
		Score("ann", stage, 500);
		Score("bob", stage, 100);

		PlayDialog.Show(0);
		EngineLoop.Step(4);
		// Showing the dialog again while the board is up fills it a second time. Each player must
		// still appear once.
		PlayDialog.Show(0);
		EngineLoop.Step(4);
		Assert.Equal(new[] { "1st", "2nd" }, Rows("number"));
		Assert.Equal(new[] { "500", "100" }, Rows("score"));
	}

	[Fact]
	public void The_board_names_each_player_as_their_Facebook_login()
	{
		string stage = GameDatabase.active.stageList[0].id;
		Play("bob", "Bob Ray", stage, 300);
		Play("ann", "Ann Lee", stage, 500);
		// World.Fresh ends the local session, so the names shown must come from what the cloud
		// stored with each score, best score first.
		World.Fresh();

		PlayDialog.Show(0);
		EngineLoop.Step(6);
		Assert.Equal(new[] { "Ann Lee", "Bob Ray" }, Rows("name"));
		Assert.Equal(new[] { "500", "300" }, Rows("score"));
	}

	[Fact]
	public void A_win_over_a_friend_shows_their_name_and_score_after_the_battle()
	{
		// Ann's 30 on stage 1.5 is beaten by the player's 40. Open(5, ...) seeds stage 5 and 40
		// points, and Gameover must record ann as the user beaten.
		Play("ann", "Ann Lee", "1.5", 30);
		Score("me", "1.5", 40);
		BattleScene.Open(5, delegate(PlayerData p)
		{
			p.lastUnlockedStage = 5;
			p.SetProgress("1.5", new StageProgress { id = "1.5", points = 40, stars = 1 });
		});
		TowerDefenseGameplay.Gameover(BattleScene.player, BattleScene.ai);
		EngineLoop.Step(6);
		Assert.Equal("ann", CompleteDialog.userBeat);

		// After a reset the menu is rebuilt to show the beat message from the complete dialog.
		EngineLoop.Reset();
		MenuScene.Build();
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is CompleteDialog, 5f));
		CompleteDialog dialog = (CompleteDialog)Page.currentPage;
		Assert.True(EngineLoop.RunUntil(() => dialog.mBeatDialog.gameObject.activeSelf, 2f));
		Assert.Equal("You beat Ann Lee's score 30!", dialog.mBeatDialog.mMsg.text);
		MapTests.Clean();
	}

	[Fact]
	public void A_better_score_moves_the_player_up_and_the_map_marker_reads_it()
	{
		string stage = GameDatabase.active.stageList[0].id;
		Score("ann", stage, 500);
		Score("me", stage, 300);
		// The score 900 replaces 300, lifting the player above ann's 500: the marker's top list
		// starts with the player's id, and the current score reads 900.
		Score("me", stage, 900);

		MapLocation marker = Marker(0);
		UserProfile[] top = null;
		int current = -1;
		marker.RetrieveTopHighscores(delegate(UserProfile[] users) { top = users; });
		marker.RetrieveCurrentScore(delegate(int score) { current = score; });
		EngineLoop.Step(4);
		Assert.Equal(new[] { FBScoreSystem.FBScoreSystem.userid, "ann" }, top.Select(u => u.id).ToArray());
		Assert.Equal(900, current);
	}

	[Fact]
	public void After_a_Facebook_login_a_cleared_stage_shows_its_top_scorer()
	{
		// With lastUnlockedStage 1, stage 0 counts as cleared. There is no avatar before the
		// login, and after it the top scorer's avatar uses the blank profile texture.
		Score("ann", GameDatabase.active.stageList[0].id, 500);
		PlayerData.defaultData.lastUnlockedStage = 1;
		Marker(0);
		Assert.Null(GameObject.Find("Avatar(Clone)"));

		SocialTests.Online("FacebookLogin", false, null);
		EngineLoop.Step(4);
		Assert.Same(ProfileImage.blankProfile, GameObject.Find("Avatar(Clone)").renderer.material.mainTexture);
	}
}

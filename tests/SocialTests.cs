/*
 * Drives the Facebook and Twitter login, post and logout flows through SocialNetworkHelper and the
 * button components. The constructor resets the world, logs both networks out, lets logins
 * succeed, empties the recorded posts, tweets and dialog statics, and uninitializes the score
 * system; Dispose logs out again. Connect routes the connectivity check to a shared local
 * CloudServer, and Online calls Connect, starts a login and steps the loop twice for the result.
 * Answer taps Ok or Close on the shown DialogBox. Tests then check reported statuses, session
 * validity, the fblog and twlog prefs and the recorded posts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Status = SocialNetworkHelper.eSocialStatus;

/// <summary>Facebook and Twitter logins, posts and logouts through their stand-ins.</summary>
public class SocialTests : IDisposable
{
	Camera mCam;
	/// <summary>
	/// Created on first use; the menu test assigns the menu's camera to mCam beforehand, so its
	/// taps go through that camera.
	/// </summary>
	Camera Cam { get { return mCam ?? (mCam = World.UICamera()); } }

	public SocialTests()
	{
		World.Fresh();
		FacebookAndroid.logout();
		TwitterAndroid.logout();
		FacebookAndroid.standInLoginSucceeds = TwitterAndroid.standInLoginSucceeds = true;
		Facebook.standInPosts.Clear();
		TwitterAndroid.standInTweets.Clear();
		// Both statics are cleared so no dialog or remembered page from an earlier test is shown
		// or restored.
		DialogBox.mLastActivePage = DialogBox.instance = null;
		FBScoreSystem.FBScoreSystem.UnInit();
	}

	/// <summary>Other areas start with no session open.</summary>
	public void Dispose()
	{
		FacebookAndroid.logout();
		TwitterAndroid.logout();
	}

	/// <summary>
	/// Started once and shared by every Connect call in the run; each call only rewrites the host
	/// map entry with the server's port.
	/// </summary>
	static CloudServer sCloud;

	/// <summary>Every login first asks http://www.google.com: the host map points it at the cloud stand-in here.</summary>
	internal static void Connect()
	{
		if (sCloud == null)
			sCloud = CloudServer.Start();
		EngineLoop.hostMap["www.google.com"] = "127.0.0.1:" + sCloud.port;
	}

	internal static void Online(string pLogin, bool pShowDialog, Action<Status> pEvent)
	{
		Connect();
		if (pLogin == "FacebookLogin")
			SocialNetworkHelper.FacebookLogin(pShowDialog, pEvent);
		else
			SocialNetworkHelper.TwitterLogin(pShowDialog, pEvent);
		// Two loop steps are the time the tests allow for the connectivity answer and the login
		// result before asserting.
		EngineLoop.Step(2);
	}

	static bool Valid(string pLogin)
	{
		// Any login name other than FacebookLogin selects Twitter.
		return pLogin == "FacebookLogin" ? SocialNetworkHelper.IsFacebookSessionValid() : SocialNetworkHelper.IsTwitterSessionValid();
	}

	/// <summary>Taps the shown dialog's Ok (or Close) once it has woken.</summary>
	void Answer(bool pOk)
	{
		EngineLoop.RunSeconds(0.2f);
		DialogBox dialog = DialogBox.instance;
		World.Tap(Cam, (pOk ? dialog.mOk : dialog.mClose).transform.position);
		// Two more steps let the answered dialog's callback run.
		EngineLoop.Step(2);
	}

	static T Button<T>(GUIPage pPage, Vector3 pPos, Action<T> pSetup) where T : tkButton
	{
		return World.Create<T>(typeof(T).Name, delegate(T b)
		{
			b.transform.position = pPos;
			b.gameObject.AddComponent<BoxCollider>();
			b.gameObject.AddComponent<tk2dUIItem>();
			// pSetup runs inside the same World.Create callback, after the collider and tk2dUIItem
			// that let taps reach the button.
			pSetup(b);
		}, pPage.transform);
	}

	/// <summary>
	/// The label is a child of its owner, so GetComponentInChildren on the button finds it.
	/// </summary>
	static tk2dTextMesh Label(Component pOwner)
	{
		return World.Create<tk2dTextMesh>("Label", null, pOwner.transform);
	}

	[Fact]
	public void Facebook_login_post_and_logout_from_the_settings_page()
	{
		Button_Facebook login = null;
		GUIPage page = World.Create<GUIPage>("Settings", delegate(GUIPage p)
		{
			login = Button<Button_Facebook>(p, new Vector3(4, 2, 0), b => b.mLabel = Label(b));
			Button<Button_PostSocialFeed>(p, new Vector3(4, 0, 0), b => { b.mMsg = "hello"; b.mMsgLink = "http://game"; b.mImgLink = ""; b.mImgCaption = "cap"; b.mType = SocialNetworkHelper.ePostType.Facebook; });
		});
		Page.SetCurrentPage(page);
		Assert.Equal("LOGIN FACEBOOK", login.mLabel.text);

		// Offline (closed network): wait caption, then the connection failure; Ok brings the page back.
		World.Tap(Cam, login.transform.position);
		// Offline, one tap sets the wait caption and already shows INTERNET FAILURE; after Ok the
		// caption is back and the collider is enabled again.
		Assert.Equal("PLEASE WAIT..", login.mLabel.text);
		Assert.Equal("INTERNET FAILURE", DialogBox.instance.mTitle.text);
		Answer(true);
		Assert.Same(page, Page.currentPage);
		Assert.Equal("LOGIN FACEBOOK", login.mLabel.text);
		Assert.True(login.collider.enabled);

		// Online: the permission prompt opens the session.
		List<Status> heard = new List<Status>();
		Online("FacebookLogin", true, heard.Add);
		Assert.Equal(new[] { Status.Success }, heard);
		// A successful login sets fblog to 1 and initializes the score system.
		Assert.Equal(1, PlayerPrefs.GetInt("fblog"));
		Assert.True(FBScoreSystem.FBScoreSystem.isInitialize);

		World.Tap(Cam, new Vector3(4, 0, 0));
		(string path, Dictionary<string, object> parameters) post = Assert.Single(Facebook.standInPosts);
		Assert.Equal("me/feed", post.path);
		// The post carries exactly caption, link and message, sorted here so their order does not
		// matter.
		Assert.Equal(new[] { "caption", "link", "message" }, post.parameters.Keys.OrderBy(k => k));
		Assert.Empty(TwitterAndroid.standInTweets);

		World.Tap(Cam, login.transform.position);
		// Tapping the button while logged in asks first; Ok ends the session, clears fblog,
		// uninitializes the score system and restores the login caption.
		Assert.Equal("CONFIRM LOGOUT", DialogBox.instance.mTitle.text);
		Answer(true);
		Assert.False(SocialNetworkHelper.IsFacebookSessionValid());
		Assert.Equal(0, PlayerPrefs.GetInt("fblog"));
		Assert.False(FBScoreSystem.FBScoreSystem.isInitialize);
		Assert.Equal("LOGIN FACEBOOK", login.mLabel.text);
	}

	[Fact]
	public void Accepting_the_menu_prompt_offline_shows_the_failure_and_the_menu_goes_on()
	{
		// mIsFBAsked is static, so it is reset to let this menu show the prompt; accepting it
		// offline leads to the failure dialog and then the dictionary dialog.
		World.SetStatic(typeof(Mainmenu), "mIsFBAsked", false);
		PlayerData.defaultData.lastUnlockedStage = 1;
		PlayerPrefs.SetInt("fbConnect", 1);
		GameUtility.UnlockFeature("dic");
		MenuScene.Build();
		mCam = MenuScene.camera;
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is FBNotification, 3f));
		World.Tap(Cam, ((FBNotification)Page.currentPage).mOk.transform.position);

		Assert.True(EngineLoop.RunUntil(() => DialogBox.instance != null, 3f));
		Assert.Equal("INTERNET FAILURE", DialogBox.instance.mTitle.text);
		Answer(true);
		Assert.True(EngineLoop.RunUntil(() => DialogBox.instance.mTitle.text == "DICTIONARY UNLOCKED", 3f));
	}

	[Theory]
	[InlineData("FacebookLogin", "FACEBOOK")]
	[InlineData("TwitterLogin", "TWITTER")]
	public void A_login_button_can_be_tried_again_after_an_offline_or_refused_login_and_logs_out_after_a_login(string pLogin, string pNetwork)
	{
		Vector3 at = new Vector3(4, 2, 0);
		tkButton button = pLogin == "FacebookLogin"
			? (tkButton)World.Button<Button_Facebook>(at, b => b.mLabel = Label(b))
			: World.Button<Button_Twitter>(at, b => b.mLabel = Label(b));
		tk2dTextMesh label = button.GetComponentInChildren<tk2dTextMesh>();
		// Offline first, then online with the login refused: each ends on its dialog.
		FacebookAndroid.standInLoginSucceeds = TwitterAndroid.standInLoginSucceeds = false;
		// Pass 0 runs offline and pass 1 connects with logins refused; either way, Ok on the
		// dialog leaves the LOGIN caption and a tappable button.
		for (int i = 0; i < 2; i++)
		{
			if (i == 1)
				Connect();
			World.Tap(Cam, at);
			EngineLoop.Step(2);
			Answer(true);
			Assert.Equal("LOGIN " + pNetwork, label.text);
			Assert.True(button.collider.enabled);
		}

		FacebookAndroid.standInLoginSucceeds = TwitterAndroid.standInLoginSucceeds = true;
		World.Tap(Cam, at);
		EngineLoop.Step(2);
		// After a successful login the same button reads LOGOUT and asks before logging out.
		Assert.True(Valid(pLogin));
		Assert.Equal("LOGOUT " + pNetwork, label.text);
		World.Tap(Cam, at);
		Assert.Equal("CONFIRM LOGOUT", DialogBox.instance.mTitle.text);
		Answer(true);
		Assert.False(Valid(pLogin));
	}

	[Theory]
	[InlineData("FacebookLogin", true)]
	[InlineData("FacebookLogin", false)]
	[InlineData("TwitterLogin", true)]
	[InlineData("TwitterLogin", false)]
	public void Offline_a_login_reports_NoConnection_after_the_dialog_if_shown(string pLogin, bool pShowDialog)
	{
		List<Status> heard = new List<Status>();
		Action<Status> report = heard.Add;
		if (pLogin == "FacebookLogin")
			SocialNetworkHelper.FacebookLogin(pShowDialog, report);
		else
			SocialNetworkHelper.TwitterLogin(pShowDialog, report);
		EngineLoop.Step(2);
		// With a dialog, the status waits until Ok is tapped; without one, no dialog appears and
		// NoConnection is reported directly.
		if (pShowDialog)
		{
			Assert.Empty(heard);
			Assert.Equal("INTERNET FAILURE", DialogBox.instance.mTitle.text);
			Answer(true);
		}
		else
			Assert.Null(DialogBox.instance);
		Assert.Equal(new[] { Status.NoConnection }, heard);
		Assert.False(Valid(pLogin));
	}

	[Theory]
	[InlineData("FacebookLogin", "fblog")]
	[InlineData("TwitterLogin", "twlog")]
	public void A_failed_login_reports_once_and_later_logins_report_to_their_own_callers(string pLogin, string pPref)
	{
		// Three separate lists show that each login reports once and only to the callback it was
		// given.
		List<Status> first = new List<Status>(), second = new List<Status>(), third = new List<Status>();
		FacebookAndroid.standInLoginSucceeds = TwitterAndroid.standInLoginSucceeds = false;
		Online(pLogin, true, first.Add);
		Assert.Equal("LOGIN FAILED", DialogBox.instance.mTitle.text);
		Answer(true);

		FacebookAndroid.standInLoginSucceeds = TwitterAndroid.standInLoginSucceeds = true;
		Online(pLogin, true, second.Add);
		Assert.True(Valid(pLogin));
		Assert.Equal(1, PlayerPrefs.GetInt(pPref));

		if (pLogin == "FacebookLogin") SocialNetworkHelper.FacebookLogout(); else SocialNetworkHelper.TwitterLogout();
		// The logout call shows a dialog here that must be answered before the next login.
		Answer(true);
		Online(pLogin, true, third.Add);

		Assert.Equal(new[] { Status.Failed }, first);
		Assert.Equal(new[] { Status.Success }, second);
		Assert.Equal(new[] { Status.Success }, third);
	}

	[Fact]
	public void An_open_session_is_reused_without_a_new_login()
	{
		Online("TwitterLogin", false, null);
		// Logins now fail, so the Success below comes from the Twitter session that is already
		// open.
		TwitterAndroid.standInLoginSucceeds = false;
		List<Status> heard = new List<Status>();
		Online("TwitterLogin", true, heard.Add);
		Assert.Equal(new[] { Status.Success }, heard);
		Assert.True(SocialNetworkHelper.IsTwitterSessionValid());

		// A remembered Facebook login (Init) reopens the stored session and starts the score system.
		PlayerPrefs.SetInt("fblog", 1);
		PlayerPrefs.SetInt("standInFacebookToken", 1);
		Online("FacebookLogin", false, null);
		Assert.True(SocialNetworkHelper.IsFacebookSessionValid());
		Assert.True(FBScoreSystem.FBScoreSystem.isInitialize);
	}

	[Theory]
	[InlineData(SocialNetworkHelper.ePostType.Facebook, 1, 0)]
	[InlineData(SocialNetworkHelper.ePostType.Twitter, 0, 1)]
	[InlineData(SocialNetworkHelper.ePostType.All, 1, 1)]
	public void A_post_goes_to_the_chosen_networks(SocialNetworkHelper.ePostType pType, int pPosts, int pTweets)
	{
		Online("FacebookLogin", false, null);
		Online("TwitterLogin", false, null);
		World.Button<Button_PostSocialFeed>(Vector3.zero, b => { b.mMsg = "hello"; b.mMsgLink = b.mImgLink = b.mImgCaption = ""; b.mType = pType; });
		World.Tap(Cam, Vector3.zero);
		// The post type picks the networks: Facebook, Twitter or All give one post, one tweet, or
		// one of each.
		Assert.Equal(pPosts, Facebook.standInPosts.Count);
		Assert.Equal(pTweets, TwitterAndroid.standInTweets.Count);
	}

	[Fact]
	public void A_post_to_both_retried_after_each_login_reaches_each_network_once()
	{
		// PostFeed(All) without sessions logs in to both; each login's Success posts to its own network.
		Connect();
		// Three steps are enough for both logins and their posts, and no dialog is shown.
		SocialNetworkHelper.PostFeed("hello");
		EngineLoop.Step(3);
		Assert.Single(Facebook.standInPosts);
		Assert.Single(TwitterAndroid.standInTweets);
		Assert.Null(DialogBox.instance);
	}

	[Theory]
	[InlineData("FacebookLogin", true)]
	[InlineData("FacebookLogin", false)]
	[InlineData("TwitterLogin", true)]
	[InlineData("TwitterLogin", false)]
	public void Logout_asks_first_and_only_Ok_logs_out(string pLogin, bool pOk)
	{
		Online(pLogin, false, null);
		if (pLogin == "FacebookLogin")
			World.Button<Button_Facebook>(new Vector3(4, 2, 0), b => b.mLabel = Label(b));
		else
			World.Button<Button_Twitter>(new Vector3(4, 2, 0), b => b.mLabel = Label(b));
		World.Tap(Cam, new Vector3(4, 2, 0));
		Assert.Equal("CONFIRM LOGOUT", DialogBox.instance.mTitle.text);
		Answer(pOk);
		// Close keeps the session and leaves the pref at 1; only Ok logs out and sets it to 0.
		Assert.Equal(!pOk, Valid(pLogin));
		Assert.Equal(pOk ? 0 : 1, PlayerPrefs.GetInt(pLogin == "FacebookLogin" ? "fblog" : "twlog"));
	}

	[Theory]
	[InlineData(2)]
	[InlineData(0)]
	public void Send_to_all_posts_once_to_each_friend_on_the_board(int pFriends)
	{
		// The test runs its own CloudServer and points Parse.baseUrl at it; the finally block
		// restores the URL and stops the server even when an assert fails.
		CloudServer cloud = CloudServer.Start();
		string url = Parse.baseUrl;
		Parse.baseUrl = cloud.baseUrl;
		try
		{
			Online("FacebookLogin", false, null);
			Online("TwitterLogin", false, null);
			string stage = GameDatabase.active.stageList[0].id;
			if (pFriends > 0)
			{
				// The scores are 300 for me, 500 for ann and 100 for bob; with them the send posts
				// only to ann and bob, and with none it posts nothing.
				LeaderboardTests.Score("me", stage, 300);
				LeaderboardTests.Score("ann", stage, 500);
				LeaderboardTests.Score("bob", stage, 100);
			}
			World.Create<MapLocation>("Stage1", m => { m.gameObject.AddComponent<tk2dUIItem>(); m.mText = m.gameObject.AddComponent<tk2dTextMesh>(); });
			Button_Send2AllHS send = World.Button<Button_Send2AllHS>(Vector3.zero, b => { b.mMsgLink = ""; Label(b); });
			World.Tap(Cam, Vector3.zero);
			Assert.Equal("Sending...", send.GetComponentInChildren<tk2dTextMesh>().text);
			EngineLoop.Step(4);

			// Paths are sorted before comparing so any post order passes, and no tweet is sent.
			Assert.Equal(pFriends > 0 ? new[] { "ann/feed", "bob/feed" } : new string[0], Facebook.standInPosts.Select(p => p.path).OrderBy(p => p));
			Assert.Empty(TwitterAndroid.standInTweets);
			// The message quotes the player's own score of 300 and level 1 for stageList[0].
			if (pFriends > 0)
				Assert.Equal("got 300 on level 1, are you ready to challenge him?", Facebook.standInPosts[0].parameters["message"]);
			// After just over five seconds the caption returns from Sending... to Send To All.
			EngineLoop.RunSeconds(5.1f);
			Assert.Equal("Send To All", send.GetComponentInChildren<tk2dTextMesh>().text);
		}
		finally
		{
			Parse.baseUrl = url;
			cloud.Stop();
		}
	}
}

/*
 * Checks page switching and button input on a single GUIPage. PageWithButton makes a fresh world
 * and UI camera, puts one CountingButton on a new page and makes that page current. Tests then
 * show a DialogBox, FBNotification or Fader over it and tap through mCam. The asserts expect the
 * dialog to become current and the page under it to be hidden or disabled. The page must be
 * current again by the time callbacks run, and the dialog objects are gone after a delay.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PageTests
{
	/// <summary>
	/// Each override calls the base first, so the counts grow only alongside the button's own push
	/// and release handling.
	/// </summary>
	class CountingButton : tkButton
	{
		public int pushes, releases;
		public override void OnPush() { base.OnPush(); pushes++; }
		public override void OnRelase() { base.OnRelase(); releases++; }
	}

	/// <summary>
	/// Static and set by each PageWithButton call; tests tap through it only after that call.
	/// </summary>
	static Camera mCam;

	/// <summary>A current page holding one button at (3, 3).</summary>
	static GUIPage PageWithButton(Page.eProcessType pProcess = Page.eProcessType.Idle)
	{
		World.Fresh();
		mCam = World.UICamera();
		GUIPage page = World.Create<GUIPage>("Page", delegate(GUIPage p)
		{
			p.process = pProcess;
			MenuScene.Child<CountingButton>(p.transform, "Button", new Vector3(3, 3, 0));
		});
		Page.SetCurrentPage(page);
		return page;
	}

	[Fact]
	public void A_dialog_over_a_page_calls_back_and_restores_the_page()
	{
		GUIPage page = PageWithButton();
		List<DialogBox.eState> results = new List<DialogBox.eState>();
		// The title is shown uppercased, and Close reports Cancel to the callback.
		DialogBox.Show("Quit", "Leave the game?", results.Add, DialogBox.eButtonType.Cancel_Ok);
		DialogBox dialog = DialogBox.instance;
		EngineLoop.RunSeconds(0.2f);
		Assert.Same(dialog, Page.currentPage);
		Assert.Equal("QUIT", dialog.mTitle.text);
		Assert.False(page.gameObject.activeSelf);

		World.Tap(mCam, dialog.mClose.transform.position);
		Assert.Equal(new[] { DialogBox.eState.Cancel }, results);
		Assert.Same(page, Page.currentPage);
		Assert.True(page.gameObject.activeSelf);
		EngineLoop.RunSeconds(2.1f);
		// Unity's overloaded == is needed here: a destroyed object compares equal to null while
		// the C# reference is still set.
		Assert.True(dialog == null);
	}

	[Fact]
	public void A_later_dialog_from_another_page_returns_to_that_page()
	{
		GUIPage first = PageWithButton();
		DialogBox.Show("Note", "Saved.");
		EngineLoop.RunSeconds(0.2f);
		World.Tap(mCam, DialogBox.instance.mOk.transform.position);
		Assert.Same(first, Page.currentPage);

		// The second dialog must return to the page that was current when it was shown, not the
		// one remembered by the first dialog.
		GUIPage second = World.Create<GUIPage>("Second");
		Page.SetCurrentPage(second);
		DialogBox.Show("Note", "Saved again.");
		EngineLoop.RunSeconds(0.2f);
		World.Tap(mCam, DialogBox.instance.mOk.transform.position);
		Assert.Same(second, Page.currentPage);
	}

	[Fact]
	public void A_fade_started_when_another_ends_calls_its_own_end()
	{
		World.Fresh();
		List<string> ends = new List<string>();
		Fader.FadeOut(delegate(Fader f)
		{
			ends.Add("out");
			// A fade started inside the first fade's end callback still gets its own end call
			// within the 1.5 seconds.
			Fader.FadeIn(delegate(Fader g) { ends.Add("in"); });
		});
		EngineLoop.RunSeconds(1.5f);
		Assert.Equal(new[] { "out", "in" }, ends);
	}

	[Theory]
	[InlineData(Page.eProcessType.Idle, false)]
	[InlineData(Page.eProcessType.Disable_Enable, true)]
	public void The_process_decides_whether_the_page_under_a_dialog_stays_shown(Page.eProcessType pProcess, bool pShown)
	{
		GUIPage page = PageWithButton(pProcess);
		Collider button = page.GetComponentInChildren<CountingButton>().collider;
		DialogBox.Show("Note", "Saved.");
		EngineLoop.RunSeconds(0.2f);
		// Idle hides the page's GameObject, while Disable_Enable keeps it shown with the button
		// collider on; in both cases the page component is inactive.
		Assert.Equal(pShown, page.gameObject.activeSelf);
		Assert.False(page.isActiveAndEnabled);
		Assert.Equal(pShown, button.enabled);

		World.Tap(mCam, DialogBox.instance.mOk.transform.position);
		Assert.Same(page, Page.currentPage);
		Assert.True(page.isActiveAndEnabled);
		Assert.True(button.enabled);
	}

	[Fact]
	public void A_tap_reaches_push_release_and_click_once_each()
	{
		PageWithButton();
		CountingButton button = Object.FindObjectOfType<CountingButton>();
		int clicks = 0;
		button.onClick += delegate(tkButton b) { clicks++; };
		FusionItem item = World.Button<FusionItem>(new Vector3(-3, 3, 0));
		int itemClicks = 0;
		// The FusionItem handler is assigned with = and the button's is added with +=; either form
		// must fire once per tap.
		item.onClick = delegate(tkButton b) { itemClicks++; };

		World.Tap(mCam, button.transform.position);
		World.Tap(mCam, item.transform.position);
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { button.pushes, button.releases, clicks, itemClicks });
	}

	[Theory]
	[InlineData("button")]
	[InlineData("collider")]
	[InlineData("page")]
	public void A_disabled_button_collider_or_page_input_takes_no_tap(string pGate)
	{
		GUIPage page = PageWithButton();
		CountingButton button = Object.FindObjectOfType<CountingButton>();
		// Each gate alone stops both push and release.
		if (pGate == "button")
			button.isEnable = false;
		else if (pGate == "collider")
			button.collider.enabled = false;
		else
			page.SetGUIEnable(false);

		World.Tap(mCam, button.transform.position);
		Assert.Equal(0, button.pushes + button.releases);
	}

	[Fact]
	public void The_facebook_notice_restores_the_page_before_it_reports_the_button()
	{
		GUIPage page = PageWithButton();
		Page pageAtCallback = null;
		List<FBNotification.eResult> results = new List<FBNotification.eResult>();
		FBNotification.Show("Connect with friends?", delegate(FBNotification.eResult r)
		{
			results.Add(r);
			// Recording the current page inside the callback shows that the page is restored
			// before the result is reported.
			pageAtCallback = Page.currentPage;
		});
		FBNotification notice = Object.FindObjectOfType<FBNotification>();
		EngineLoop.Step();
		Assert.Same(notice, Page.currentPage);
		Assert.False(page.gameObject.activeSelf);

		World.Tap(mCam, notice.mOk.transform.position);
		Assert.Equal(new[] { FBNotification.eResult.OK }, results);
		Assert.Same(page, pageAtCallback);
		EngineLoop.RunSeconds(1.2f);
		Assert.True(notice == null);
	}
}

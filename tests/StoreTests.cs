/*
 * Drives the store page and the primary top bar through the engine loop in a fresh world. The
 * store test records the store's states, checks the preview and the tip's delay, scrolls, sends a
 * buy that gets no answer, and closes through the tip. The top bar test checks balances, the
 * new-feature label, the replayed entrance and that view changes survive a restart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests
{
	[Fact]
	public void The_store_opens_with_a_tip_previews_its_items_buys_nothing_and_closes_with_the_tip()
	{
		World.Fresh();
		Camera cam = World.UICamera();
		List<Store.eStoreState> states = new List<Store.eStoreState>();
		// Each state the store reports is appended in order, so the final assertion can require
		// exactly Show, BuyItem, Hide.
		Store.mState = states.Add;
		Store.Show();
		Store store = Page.currentPage as Store_WithTip;
		Assert.NotNull(store);
		PreviewStoreItem preview = store.GetComponentInChildren<PreviewStoreItem>();

		// Running 1.9 s and then 0.2 s pins the tip's delay: its text is still empty at 1.9 s and
		// holds one of the database's tips by 2.1 s.
		EngineLoop.RunSeconds(1.9f);
		Assert.Equal("1000 XP", preview.mTitle.text);
		Assert.Equal("$0.99", preview.mPrice.text);
		Assert.Equal("", DailyTip.mInstance.mMsg.text);
		EngineLoop.RunSeconds(0.2f);
		Assert.Contains(DailyTip.mInstance.mMsg.text, GameDatabase.active.gameTips);

		// Dragging leftwards from world x=1 to x=-1, then letting 12 s run for the scroll to
		// settle, moves the preview to another item.
		EngineLoop.Drag(cam.WorldToScreenPoint(new Vector3(1, 1, 0)), cam.WorldToScreenPoint(new Vector3(-1, 1, 0)), 300);
		EngineLoop.RunSeconds(12);
		Assert.Equal("100 Fertilizer", preview.mTitle.text);

		ItemType1 item = store.GetComponentInChildren<StoreItemsView>().mItems[1];
		bool answered = false;
		// The buy is expected to get no answer within a second: the callback never runs, the
		// status stays Unknown, and cash and experience still equal the database defaults.
		Store.BuyItem(item, delegate(StoreItem pItem, eItemStatus pStatus) { answered = true; });
		EngineLoop.RunSeconds(1);
		Assert.False(answered);
		Assert.Equal(eItemStatus.Unknown, item.status);
		Assert.Equal(GameDatabase.active.defaultMainPlayerData.cash, PlayerData.defaultData.cash);
		Assert.Equal(GameDatabase.active.defaultMainPlayerData.experience, PlayerData.defaultData.experience);

		World.Tap(cam, DailyTip.mInstance.mCloseButton.transform.position);
		EngineLoop.RunSeconds(1);
		Assert.Equal(new[] { Store.eStoreState.Show, Store.eStoreState.BuyItem, Store.eStoreState.Hide }, states);
		// Unity's overloaded == reports the destroyed store as null, which a plain Assert.Null on
		// the reference would not see.
		Assert.True(store == null);
		Assert.Null(DailyTip.mInstance);
		Assert.Null(Page.currentPage);
	}
}

public class TopBarTests : IDisposable
{
	/// <summary>
	/// unlockedFeatures is static, so the feature this test adds would otherwise carry into later
	/// tests.
	/// </summary>
	public void Dispose() { GameUtility.unlockedFeatures.Clear(); }

	static GameObject Child(Transform pParent, string pName, float pX)
	{
		GameObject go = new GameObject(pName);
		go.transform.parent = pParent;
		go.transform.position = new Vector3(pX, 4, 0);
		return go;
	}

	static GameObject Button(Transform pParent, string pName, float pX)
	{
		GameObject go = Child(pParent, pName, pX);
		go.AddComponent<BoxCollider>();
		go.AddComponent<tk2dUIItem>();
		go.AddComponent<tkButton>();
		return go;
	}

	[Fact]
	public void The_top_bar_shows_balances_changes_them_through_its_views_and_marks_new_features_once()
	{
		World.Fresh();
		Camera cam = World.UICamera();
		PlayerData player = PlayerData.defaultData;
		// Unlocked before the bar exists, so the bar comes up with a NewLabel clone on the Market
		// button and none on Upgrade.
		GameUtility.unlockedFeatures.Add("store");
		CashView cash = null;
		CoinsView coins = null;
		Menu_PrimaryBar bar = World.Create<Menu_PrimaryBar>("PrimaryBar", delegate(Menu_PrimaryBar b)
		{
			b.gameObject.AddComponent<Animation>().clips = new[] { "PrimaryBar_Entrance" };
			b.mSettings = Button(b.transform, "Settings", -4);
			b.mDictionary = Button(b.transform, "Dictionary", -2);
			b.mUpgrade = Button(b.transform, "Upgrade", 0);
			b.mInventory = Button(b.transform, "Inventory", 2);
			b.mMarket = Button(b.transform, "Market", 4);
			cash = Child(b.transform, "Cash", -6).AddComponent<CashView>();
			cash.mText = cash.gameObject.AddComponent<tk2dTextMesh>();
			coins = Child(b.transform, "Coins", 6).AddComponent<CoinsView>();
			coins.mText = coins.gameObject.AddComponent<tk2dTextMesh>();
		});
		Assert.Equal(player.cash + "", cash.mText.text);
		Assert.Equal(player.experience + "", coins.mText.text);
		Assert.True(bar.animation.isPlaying);
		Assert.NotNull(bar.mMarket.transform.Find("NewLabel(Clone)"));
		Assert.Null(bar.mUpgrade.transform.Find("NewLabel(Clone)"));

		World.Tap(cam, bar.mMarket.transform.position);
		Assert.Null(bar.mMarket.transform.Find("NewLabel(Clone)"));

		EngineLoop.RunSeconds(2);
		PrimaryStat.Hide();
		PrimaryStat.Show();
		Assert.True(bar.animation.isPlaying);

		// Worked numbers: the default 50 cash plus 25 shows 75; the default 500 experience, less
		// 100 set directly and 50 spent through the view, shows 350.
		CashView.instance.cash += 25;
		Assert.Equal("75", cash.mText.text);
		// Other code (the lotto) changes the experience directly; the view then spends from that.
		player.experience -= 100;
		CoinsView.instance.coins -= 50;
		Assert.Equal("350", coins.mText.text);
		// Restart drops the loaded player, so a reloaded defaultData showing 75 and 350 means the
		// views' changes were saved.
		World.Restart();
		Assert.Equal(75, PlayerData.defaultData.cash);
		Assert.Equal(350, PlayerData.defaultData.experience);
	}
}

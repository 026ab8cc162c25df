/*
 * Builds an upgrade page by hand, inactive until every field is set, and drives it with taps on
 * the buy button and drags across the scroll list. The tests trace XP spent and levels raised for
 * the focused column, refusal below the cost, and saved levels after a restart. A theory checks
 * each upgrade button against the last row of its own table by reflection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UpgradeTests
{
	/// <summary>
	/// Set by Build and read by the tests; xUnit makes a new instance for each test, so nothing
	/// carries over.
	/// </summary>
	Camera mCam;
	CoinsView mCoins;
	UpgradePage mPage;
	PreviewBar mBar;
	StoreUpgrade mBuy;

	/// <summary>The upgrade page a scene holds: the scroll list with its button template, the preview
	/// bar with its buy button, and the coins view of the top bar.</summary>
	void Build()
	{
		mCam = World.UICamera();
		mCoins = World.Create<CoinsView>("Coins", delegate(CoinsView c) { c.mText = c.gameObject.AddComponent<tk2dTextMesh>(); });
		GameObject root = new GameObject("UpgradePage");
		// The root stays inactive while the tree is built so the page, bar and scroll list find
		// their fields set when activated; two steps then let them start.
		root.SetActive(false);
		mPage = root.AddComponent<UpgradePage>();
		mBar = Add<PreviewBar>(root.transform, "Preview", new Vector3(0, -2, 0));
		Add<tk2dSprite>(mBar.transform, "img", Vector3.zero);
		mBar.mTitle = Add<tk2dTextMesh>(mBar.transform, "Title", Vector3.zero);
		mBar.mExp = Add<tk2dTextMesh>(mBar.transform, "Exp", Vector3.zero);
		mBar.mDescription = Add<tk2dTextMesh>(mBar.transform, "Description", Vector3.zero);
		mBar.mUpgrade = mBuy = Add<StoreUpgrade>(mBar.transform, "Buy", new Vector3(3, 0, 0));
		mBuy.gameObject.AddComponent<BoxCollider>();
		mBuy.gameObject.AddComponent<tk2dUIItem>();
		UpgradesScrollView scroll = Add<UpgradesScrollView>(root.transform, "Scroll", new Vector3(0, 2, 0));
		scroll.gameObject.AddComponent<BoxCollider>().size = new Vector3(8, 2, 1);
		scroll.contentLength = 0.5f;
		scroll.mBar = mBar;
		scroll.mButtonTemplate = Template(scroll.transform);
		root.SetActive(true);
		EngineLoop.Step(2);
	}

	static T Add<T>(Transform pParent, string pName, Vector3 pPos) where T : Component
	{
		GameObject go = new GameObject(pName);
		go.transform.parent = pParent;
		go.transform.localPosition = pPos;
		return go.AddComponent<T>();
	}

	/// <summary>An upgrade button's children: background, cost, title and level.</summary>
	static GameObject Template(Transform pParent)
	{
		GameObject go = new GameObject("Button");
		go.transform.parent = pParent;
		Add<tk2dSprite>(go.transform, "img", Vector3.zero).spriteName = "green";
		foreach (string name in new[] { "Exp", "Title", "Level" })
			Add<tk2dTextMesh>(go.transform, name, Vector3.zero);
		return go;
	}

	void Scroll(int pColumns)
	{
		// The drag spans pColumns/2 world units at y=2 centred on x=0: Scroll(2) goes from 0.5 to
		// -0.5 and Scroll(11) from 2.75 to -2.75, then 12 s let it settle.
		Vector3 from = mCam.WorldToScreenPoint(new Vector3(pColumns / 4f, 2, 0));
		Vector3 to = mCam.WorldToScreenPoint(new Vector3(-pColumns / 4f, 2, 0));
		EngineLoop.Drag(from, to, 300);
		EngineLoop.RunSeconds(12);
	}

	[Fact]
	public void The_upgrade_page_buys_the_focused_upgrade_with_XP_and_closes_with_its_tip()
	{
		World.Fresh();
		PlayerData player = PlayerData.defaultData;
		Build();
		// Making the page current opens the daily tip, and the bar starts on Attack Damage at 100
		// XP.
		Page.SetCurrentPage(mPage);
		Assert.NotNull(DailyTip.mInstance);
		Assert.Equal("Attack Damage", mBar.mTitle.text);
		Assert.Equal("100", mBar.mExp.text);

		World.Tap(mCam, mBuy.transform.position);
		EngineLoop.RunSeconds(0.2f);
		// Worked numbers: 500 XP less the 100 cost leaves 400, shown by the coins view, and the
		// bar then shows the next level's 250.
		Assert.Equal(1, player.attackDmgLevel);
		Assert.Equal(400, player.experience);
		Assert.Equal("400", mCoins.mText.text);
		Assert.Equal("250", mBar.mExp.text);

		Scroll(2);
		Assert.Equal("Attack Speed", mBar.mTitle.text);
		World.Tap(mCam, mBuy.transform.position);
		EngineLoop.RunSeconds(0.2f);
		Assert.Equal(1, player.attackSpeedLevel);
		// After the scroll the buy costs row 1 of attackSpeedUpgrade, and the raised level
		// survives Restart, so it was saved.
		Assert.Equal(400 - GameDatabase.active.attackSpeedUpgrade[1].expRequired, player.experience);
		World.Restart();
		Assert.Equal(1, PlayerData.defaultData.attackSpeedLevel);

		World.Tap(mCam, DailyTip.mInstance.mCloseButton.transform.position);
		EngineLoop.RunSeconds(1);
		Assert.Null(Page.currentPage);
		Assert.False(mPage.gameObject.activeSelf);
	}

	[Fact]
	public void A_press_right_after_scrolling_upgrades_the_newly_focused_column()
	{
		World.Fresh();
		Build();
		// The same one-unit drag as Scroll(2), but with 10 instead of 300 and only 12 steps after:
		// the press still upgrades attack speed, not the damage column focused before.
		Vector3 from = mCam.WorldToScreenPoint(new Vector3(0.5f, 2, 0));
		EngineLoop.Drag(from, mCam.WorldToScreenPoint(new Vector3(-0.5f, 2, 0)), 10);
		EngineLoop.Step(12);
		World.Tap(mCam, mBuy.transform.position);
		EngineLoop.RunSeconds(1);
		Assert.Equal(0, PlayerData.defaultData.attackDmgLevel);
		Assert.Equal(1, PlayerData.defaultData.attackSpeedLevel);
	}

	[Fact]
	public void An_upgrade_is_refused_without_enough_XP()
	{
		World.Fresh();
		// One XP below the 100 the first column costs, so the tap changes neither level nor XP.
		PlayerData.defaultData.experience = 99;
		Build();
		World.Tap(mCam, mBuy.transform.position);
		EngineLoop.RunSeconds(0.2f);
		Assert.Equal(0, PlayerData.defaultData.attackDmgLevel);
		Assert.Equal(99, PlayerData.defaultData.experience);
	}

	/// <summary>
	/// Each row names a button type, the GameDatabase field of its cost table and the PlayerData
	/// field of its level, all read by reflection.
	/// </summary>
	public static IEnumerable<object[]> Upgrades()
	{
		yield return new object[] { typeof(Button_AttackUpgrade), "attackDamageUpgrade", "attackDmgLevel" };
		yield return new object[] { typeof(Button_AttackRange), "attackRangeUpgrade", "attackRangeLevel" };
		yield return new object[] { typeof(Button_AttackSpeedUpgrade), "attackSpeedUpgrade", "attackSpeedLevel" };
		yield return new object[] { typeof(Button_DefenseUprade), "defenseUpgrade", "defenseLevel" };
		yield return new object[] { typeof(Button_MoneyGenerationUpgrade), "unitEfficiencyUpgrade", "unitEfficiencyLevel" };
		yield return new object[] { typeof(Button_PrductionSpeedUpgrade), "productionSpeed", "generationRateLevel" };
		yield return new object[] { typeof(Button_AccountingUpgrade), "accountingSkill", "accountingLevel" };
		yield return new object[] { typeof(Button_ResearchStudy), "studyingSkill", "studyingLevel" };
		yield return new object[] { typeof(Button_ResearchEnergy), "energyCapacity", "energyLevel" };
		yield return new object[] { typeof(Button_CapacityUpgrade), "walletCapacityUpgrade", "walletCapacity" };
	}

	[Theory]
	[MemberData(nameof(Upgrades))]
	public void Each_upgrade_costs_from_its_own_table_raises_its_own_level_and_ends_at_MAX(Type pButton, string pTable, string pLevel)
	{
		World.Fresh();
		PlayerData player = PlayerData.defaultData;
		player.experience = 5000;
		World.Create<CoinsView>("Coins", delegate(CoinsView c) { c.mText = c.gameObject.AddComponent<tk2dTextMesh>(); });
		Array table = (Array)typeof(GameDatabase).GetField(pTable).GetValue(GameDatabase.active);
		System.Reflection.FieldInfo level = typeof(PlayerData).GetField(pLevel);
		int last = table.Length - 1;
		// The level starts one below the last row so a single buy reaches it; ChangeType gives the
		// int the level field's own type for SetValue.
		level.SetValue(player, Convert.ChangeType(last - 1, level.FieldType));
		object row = table.GetValue(last);
		// The last row's cost sits in upgradeCostExp for WalletLevel rows and in expRequired for
		// the others; for a four-row table, last is 3, the level starts at 2 and the label reads
		// Lv 3.
		int cost = (int)row.GetType().GetField(row is WalletLevel ? "upgradeCostExp" : "expRequired").GetValue(row);

		GameObject go = Template(null);
		go.SetActive(false);
		Button_Upgrade button = (Button_Upgrade)go.AddComponent(pButton);
		go.SetActive(true);
		Assert.Equal("Lv " + last, button.levelStatus);
		Assert.Equal(cost, button.exp);

		button.OnUpgrade();
		Assert.Equal(last, Convert.ToInt32(level.GetValue(player)));
		Assert.Equal(5000 - cost, player.experience);
		Assert.True(button.isMax);
		Assert.Equal("MAX", button.levelStatus);
		Assert.False(button.IsUpgradable());
	}

	[Fact]
	public void Characters_are_upgrade_columns_costed_by_their_next_level_with_a_new_badge_once()
	{
		World.Fresh();
		PlayerData player = PlayerData.defaultData;
		player.experience = 1000;
		// Carrot starts in unlockedCharacters and focusing its column removes it, so its new badge
		// shows only once.
		TowerDefenseGameplay.unlockedCharacters.Add("Carrot");
		Build();
		CharacterData carrot = GameDatabase.active.GetCharacterData(Constant.protagonistType, "Carrot");

		Scroll(11);
		Assert.Equal("Carrot", mBar.mTitle.text);
		Assert.Equal(carrot.upgrades[0].requiredExperience + "", mBar.mExp.text);
		Assert.DoesNotContain("Carrot", TowerDefenseGameplay.unlockedCharacters);

		// Two buys cost upgrades[0] and then upgrades[1]; afterwards the buy button is no longer
		// enabled.
		for (int i = 0; i < 2; i++)
		{
			World.Tap(mCam, mBuy.transform.position);
			EngineLoop.RunSeconds(0.2f);
		}
		Assert.Equal(2, player.GetCharacterUpgradeCount(Constant.protagonistType, "Carrot"));
		Assert.Equal(1000 - carrot.upgrades[0].requiredExperience - carrot.upgrades[1].requiredExperience, player.experience);
		Assert.False(mBuy.isEnable);
	}
}

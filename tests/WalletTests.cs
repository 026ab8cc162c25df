/*
 * Tests the battle wallet through its upgrade button and directly through WalletController: cost,
 * capacity, cooldown, blinking, the MAX state, cash spent on deployments, regeneration and each
 * level's table row.
 */
using UnityEngine;
using Xunit;

public class WalletTests
{
	[Fact]
	public void The_wallet_button_upgrades_for_its_cost_then_cools_down_and_blinks()
	{
		BattleScene.Open(2);
		WalletController wallet = BattleScene.player.wallet;
		Button_UpgradeWallet button = BattleScene.walletButton;
		tk2dTextMesh cost = button.GetComponentInChildren<tk2dTextMesh>();
		Assert.Equal("40$", cost.text);
		Assert.Equal("100/100", BattleScene.player.mWalletCapacityLbl.text);

		BattleScene.Tap(button);
		Assert.Equal(1, wallet.level);
		Assert.Equal(150, wallet.capacity);
		// Worked numbers: 100 cash less the 40 cost leaves 60, plus whatever regenerates during
		// the tap's frames; capacity rises to 150 and the next cost to 60.
		Assert.InRange(wallet.cash, 60f, 63f);
		Assert.Equal("60$", cost.text);
		Assert.True(button.mProgressBar.gameObject.activeSelf);
		Assert.False(cost.gameObject.activeSelf);

		// While cooling down the progress bar replaces the cost; by 5.2 s the cost is back, and
		// within another 0.5 s the sprite changes as the button blinks.
		EngineLoop.RunSeconds(5.2f);
		Assert.False(button.mProgressBar.gameObject.activeSelf);
		Assert.True(cost.gameObject.activeSelf);
		string sprite = button.spriteHandler.spriteName;
		EngineLoop.RunSeconds(0.5f);
		Assert.NotEqual(sprite, button.spriteHandler.spriteName);
	}

	[Fact]
	public void The_last_upgrade_shows_MAX_and_the_button_stops_blinking()
	{
		BattleScene.Open(2);
		WalletController wallet = BattleScene.player.wallet;
		Button_UpgradeWallet button = BattleScene.walletButton;
		tk2dTextMesh cost = button.GetComponentInChildren<tk2dTextMesh>();
		for (int i = 0; i < 3; i++)
		{
			// the cost shows again once cooled down with cash enough
			Assert.True(EngineLoop.RunUntil(() => cost.gameObject.activeSelf, 20f));
			BattleScene.Tap(button);
		}
		// Three buys reach the max level here; the sprite then stays WalletButton1 and the
		// progress bar stays hidden.
		Assert.True(wallet.IsMaxLevel());
		Assert.Equal("MAX", cost.text);
		EngineLoop.RunSeconds(2f);
		Assert.Equal("WalletButton1", button.spriteHandler.spriteName);
		Assert.False(button.mProgressBar.gameObject.activeSelf);
	}

	[Fact]
	public void Cash_spent_while_the_button_blinks_holds_the_upgrade_until_it_is_back()
	{
		// Gives the player three units on deploy buttons 1 to 3, so deploying them spends the
		// wallet below its upgrade cost.
		BattleScene.Open(2, delegate(PlayerData p)
		{
			string[] units = { "Radish", "Carrot", "Mushroom" };
			p.characterInventory = new CharacterItemData[units.Length];
			for (int i = 0; i < units.Length; i++)
				p.characterInventory[i] = new CharacterItemData(units[i], 0) { deployButtonID = i + 1 };
		});
		WalletController wallet = BattleScene.player.wallet;
		tk2dTextMesh cost = BattleScene.walletButton.GetComponentInChildren<tk2dTextMesh>();
		BattleScene.Tap(BattleScene.walletButton);
		Assert.True(EngineLoop.RunUntil(() => cost.gameObject.activeSelf, 10f));
		for (int i = 0; i < 3; i++)
			BattleScene.Tap(BattleScene.deployButtons[i]);
		Assert.True(wallet.cash < wallet.upgradeCost);

		// Tapped while short of cash, the level stays 1 and the sprite is WalletButton3; once cash
		// is enough again, a tap a step later raises the level to 2 without leaving cash negative.
		BattleScene.Tap(BattleScene.walletButton);
		Assert.Equal(1, wallet.level);
		Assert.Equal("WalletButton3", BattleScene.walletButton.spriteHandler.spriteName);
		Assert.True(EngineLoop.RunUntil(() => wallet.HasEnoughCash(wallet.upgradeCost), 10f));
		EngineLoop.Step(1);
		BattleScene.Tap(BattleScene.walletButton);
		Assert.Equal(2, wallet.level);
		Assert.True(wallet.cash >= 0);
	}

	[Fact]
	public void Cash_regenerates_every_tenth_of_a_second_up_to_capacity()
	{
		World.Fresh();
		WalletController wallet = new GameObject("Player").AddComponent<WalletController>();
		wallet.Initialize(PlayerData.defaultData);
		Assert.Equal(100f, wallet.cash);

		// From 10 cash, two seconds should add 10 to reach 20, with the range allowing for the
		// tick phase; 30 more seconds stop at the 100 capacity.
		wallet.cash = 10;
		EngineLoop.RunSeconds(2f);
		// 5 cash a second at level 0, a tick every 0.1 s
		Assert.InRange(wallet.cash, 18f, 20.5f);
		EngineLoop.RunSeconds(30f);
		Assert.Equal(100f, wallet.cash);
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(2, 5)]
	public void Each_level_charges_its_cost_and_raises_capacity_up_to_the_max_level(int pCapacityUpgrade, int pMaxLevel)
	{
		World.Fresh();
		PlayerData.defaultData.walletCapacity = pCapacityUpgrade;
		WalletController wallet = new GameObject("Player").AddComponent<WalletController>();
		wallet.Initialize(PlayerData.defaultData);
		WalletLevel[] table = GameDatabase.active.walletCapacityUpgrade;

		for (int level = 1; level <= pMaxLevel; level++)
		{
			Assert.False(wallet.IsMaxLevel());
			Assert.Equal(table[level].cashAmount, wallet.upgradeCost);
			// Filling to capacity before each raise lets the test see the exact charge: setting
			// level takes that row's cashAmount and sets capacity to its maxCash, and at the max
			// upgradeCost is -1.
			wallet.cash = wallet.capacity;
			float before = wallet.cash;
			wallet.level++;
			Assert.Equal(before - table[level].cashAmount, wallet.cash);
			Assert.Equal(table[level].maxCash, wallet.capacity);
		}
		Assert.True(wallet.IsMaxLevel());
		Assert.Equal(-1, wallet.upgradeCost);
	}
}

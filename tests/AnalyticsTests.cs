/*
 * Tests that AnalyticsHelper sends design and business events with the expected ids, currencies
 * and amounts. NewRun clears the helper's init flag, the game key, the user id and both recorded
 * event lists, so setup must happen again on a test's first event. Item is a minimal StoreItem
 * with the fixed id sword and settable prices.
 */
using System.Linq;
using GA;
using GA.API;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
	/// <summary>A new run: the SDK not set up yet and no events sent.</summary>
	static void NewRun()
	{
		World.Fresh();
		World.SetStatic(typeof(AnalyticsHelper), "mIsInit", false);
		SettingsGA.GameKey = null;
		SettingsGA.standInUserID = null;
		Design.standInEvents.Clear();
		Business.standInEvents.Clear();
	}

	class Item : StoreItem
	{
		public string id { get { return "sword"; } }
		public int coinsPrice { get; set; }
		public int cashPrice { get; set; }
		public float realMoneyPrice { get; set; }
		public eItemStatus status { get { return default(eItemStatus); } }
		public void OnChangedStatus(eItemStatus pStatus, object pData = null) {}
	}

	[Fact]
	public void Events_from_a_fresh_run_reach_the_sdk_after_setup_with_their_ids()
	{
		NewRun();
		PlayerData.defaultData.lastUnlockedStage = 3;
		// Fusion and Lotto take no stage, so their STAGE3 must come from lastUnlockedStage 3;
		// LevelComplete(true, 3, 2) must send a stars event with value 2 followed by a WIN event.
		AnalyticsHelper.Fusion("Tomato");
		AnalyticsHelper.Lotto("Carrot", true);
		AnalyticsHelper.LevelComplete(true, 3, 2);
		AnalyticsHelper.LevelComplete(false, 4);
		AnalyticsHelper.DailyUsage();

		Assert.Equal(SystemInfo.deviceUniqueIdentifier, SettingsGA.standInUserID);
		Assert.Equal(new (string, float?)[] { ("FUSION:STAGE3:Tomato", null), ("LOTTO:PREMIUM:STAGE3:Carrot", null),
			("BATTLE:STAGE3:STARS:", 2f), ("BATTLE:STAGE3:WIN", null), ("BATTLE:STAGE4:LOSE", null), ("USAGE:DAILY", null) },
			Design.standInEvents.Select(e => (e.eventName, e.value)));
	}

	[Theory]
	[InlineData(0.5f, 5, 10, "REAL_MONEY", 50)]
	[InlineData(0f, 5, 10, "CASH", 5)]
	[InlineData(0f, 0, 10, "COINS", 10)]
	public void A_purchase_reports_one_price_real_money_first(float pReal, int pCash, int pCoins, string pCurrency, int pAmount)
	{
		NewRun();
		// One currency is reported, with real money over cash and cash over coins; 0.5 real money
		// is reported as 50, in hundredths.
		AnalyticsHelper.MarketBought(new Item { realMoneyPrice = pReal, cashPrice = pCash, coinsPrice = pCoins }, 2);
		Assert.Equal(("MARKET:BOUGHT:STAGE2:sword", pCurrency, pAmount), Business.standInEvents.Single());
	}

	[Theory]
	[InlineData(AnalyticsHelper.eType.RealValue, 1.5f, 150)]
	[InlineData(AnalyticsHelper.eType.Coin, 150f, 150)]
	public void An_upgrade_reports_real_values_in_hundredths(AnalyticsHelper.eType pType, float pValue, int pAmount)
	{
		NewRun();
		// RealValue 1.5 is sent as 150, while Coin 150 is sent unchanged as 150.
		AnalyticsHelper.Upgrade("AttackSpeed", pType, pValue, 2);
		Assert.Equal(("UPGRADE:STAGE2:AttackSpeed", pType.ToString(), pAmount), Business.standInEvents.Single());
	}
}

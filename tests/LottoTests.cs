/*
 * Tests lotto draws from the lotto page: prices charged in XP or cash, refusals, skipping, a page
 * destroyed mid-draw, the premium table, the gatcha weights and the tutorial. Scene resets the
 * world and the static processing and tutorial flags of LottoButton and LottoPage, so each test
 * starts idle. Hud adds coin and cash views. Draws start from taps on named buttons and are
 * awaited through LottoButton.isProcessing. Dispose clears GameUtility.unlockedFeatures after each
 * test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LottoTests : System.IDisposable
{
	/// <summary>The tutorial's unlock stays in the static list of this run's unlocks.</summary>
	public void Dispose() { GameUtility.unlockedFeatures.Clear(); }

	/// <summary>A map scene with its UI camera; the lotto tutorial already seen unless pTutorial.</summary>
	static Camera Scene(bool pTutorial = false)
	{
		World.Fresh();
		// These flags are static, so they are reset through World.SetStatic; a draw or tutorial an
		// earlier test left in progress would otherwise block this one.
		World.SetStatic(typeof(LottoButton), "mIsProcessing", false);
		World.SetStatic(typeof(LottoPage), "mIsTutorial", false);
		// The callback is cleared too, so nothing an earlier test hooked runs when this test's
		// draw ends.
		LottoButton.mOnGenerateLotto = null;
		if(!pTutorial)
			PlayerPrefs.SetInt("lottotutorial", 1);
		return World.UICamera();
	}

	/// <summary>The top bar's XP and cash views, reading the balances as they are now.</summary>
	internal static void Hud()
	{
		World.Create<CoinsView>("Coins", delegate(CoinsView c) { c.mText = c.gameObject.AddComponent<tk2dTextMesh>(); });
		World.Create<CashView>("Cash", delegate(CashView c) { c.mText = c.gameObject.AddComponent<tk2dTextMesh>(); });
	}

	static void TapNamed(Camera pCam, string pName)
	{
		World.Tap(pCam, GameObject.Find(pName).transform.position);
	}

	[Fact]
	public void A_draw_from_the_map_charges_its_price_and_adds_the_drawn_characters_to_the_saved_inventory()
	{
		Camera cam = Scene();
		PlayerData.defaultData.experience = 2500;
		Hud();
		World.Tap(cam, World.Button<Button_ShowLotto>(new Vector3(6, 3, 0)).transform.position);
		Assert.IsType<LottoPage>(Page.currentPage);

		TapNamed(cam, "Summon5");
		// Summon5 charges at once: 2500 XP less 2000 shows 500 before the draw runs. After the
		// restart, five drawn characters plus the two starting ones give 7.
		Assert.Equal("500", CoinsView.instance.mText.text);
		Assert.True(LottoButton.isProcessing);
		Assert.True(EngineLoop.RunUntil(() => !LottoButton.isProcessing, 20));

		World.Restart();
		CharacterItemData[] items = PlayerData.defaultData.characterInventory;
		Assert.Equal(500, PlayerData.defaultData.experience);
		Assert.Equal(7, items.Length);
		string[] table = GameDatabase.active.GetGatcha("normal1").units.Select(u => u.characterID).ToArray();
		// The two entries present before the draw are skipped; every drawn one must be a unit of
		// the normal1 table.
		Assert.All(items.Skip(2), i => Assert.Contains(i.characterType, table));
	}

	[Theory]
	[InlineData("Summon1", 499, 100)]
	[InlineData("Premium", 2500, 29)]
	public void A_draw_is_refused_without_its_price(string pButton, int pXP, int pCash)
	{
		// Each row is one unit under a price: Summon1 costs 500 XP and Premium 30 cash, as the
		// other tests spend.
		Camera cam = Scene();
		PlayerData.defaultData.experience = pXP;
		PlayerData.defaultData.cash = pCash;
		LottoPage.Show();
		TapNamed(cam, pButton);
		EngineLoop.RunSeconds(0.5f);
		Assert.IsType<DialogBox>(Page.currentPage);
		Assert.False(LottoButton.isProcessing);
		Assert.Equal(pXP, PlayerData.defaultData.experience);
		Assert.Equal(pCash, PlayerData.defaultData.cash);
		Assert.Equal(2, PlayerData.defaultData.characterInventory.Length);
	}

	[Fact]
	public void Skip_draws_every_remaining_seed_at_once()
	{
		Camera cam = Scene();
		PlayerData.defaultData.experience = 2000;
		Hud();
		LottoPage.Show();
		TapNamed(cam, "Summon5");
		EngineLoop.RunSeconds(0.5f);
		// Skip, half a second into the draw, ends processing at once and removes its button; all
		// five characters are still saved, so 7 after the restart.
		TapNamed(cam, "Skip");
		Assert.False(LottoButton.isProcessing);
		Assert.Null(GameObject.Find("Skip"));
		World.Restart();
		Assert.Equal(7, PlayerData.defaultData.characterInventory.Length);
	}

	[Fact]
	public void A_page_destroyed_during_a_draw_lets_the_next_page_draw()
	{
		Camera cam = Scene();
		PlayerData.defaultData.experience = 2500;
		Hud();
		LottoPage.Show();
		TapNamed(cam, "Summon5");
		EngineLoop.RunSeconds(0.5f);
		// With the page destroyed mid-draw, LottoButton.Skip must still clear isProcessing, or the
		// new page's Summon1 could not start. The 500 XP left pays it exactly, leaving 0.
		Object.Destroy(Object.FindObjectOfType<LottoPage>().gameObject);
		EngineLoop.Step();
		LottoButton.Skip();
		Assert.False(LottoButton.isProcessing);

		LottoPage.Show();
		TapNamed(cam, "Summon1");
		Assert.True(LottoButton.isProcessing);
		Assert.Equal(0, PlayerData.defaultData.experience);
	}

	[Fact]
	public void A_premium_draw_comes_from_the_stages_premium_table()
	{
		Camera cam = Scene();
		// lastUnlockedStage 4 is stage index 4, id 1.5, as MapTests' battle shows. inventory[2] is
		// the first character after the two starting ones.
		PlayerData.defaultData.lastUnlockedStage = 4;
		PlayerData.defaultData.cash = 30;
		Hud();
		LottoPage.Show();
		TapNamed(cam, "Premium");
		Assert.True(EngineLoop.RunUntil(() => !LottoButton.isProcessing, 10));
		Assert.Equal(0, PlayerData.defaultData.cash);
		// Stage 1.5's premium table gives level 1 only, its normal table level 0.
		CharacterItemData drawn = PlayerData.defaultData.characterInventory[2];
		Assert.Equal(1, drawn.level);
		Assert.Contains(drawn.characterType, new[] { "Mushroom", "Potato" });
	}

	[Fact]
	public void Gatcha_draws_are_weighted_by_percentage_with_levels_from_min_to_max()
	{
		World.Fresh();
		// A fixed seed makes the 4000 draws repeatable. Dividing a count by 40 gives its
		// percentage of 4000 (1200 draws → 30), which must be within 3 of the unit's weight.
		Random.seed = 7;
		GatchaCategoryData normal = GameDatabase.active.GetGatcha("normal2");
		CharacterItemData[] draws = Enumerable.Range(0, 4000).Select(i => normal.Randomize()).ToArray();
		foreach(GatchaUnitData unit in normal.units)
			Assert.InRange(draws.Count(d => d.characterType == unit.characterID) / 40f, unit.percentage - 3, unit.percentage + 3);
		Assert.All(draws, d => Assert.Equal(0, d.level));

		GatchaCategoryData premium = GameDatabase.active.GetGatcha("premium1");
		// Distinct and OrderBy reduce 200 premium draws to the set of levels seen, which must be
		// exactly 0 and 1.
		int[] levels = Enumerable.Range(0, 200).Select(i => premium.Randomize().level).Distinct().OrderBy(l => l).ToArray();
		Assert.Equal(new[] { 0, 1 }, levels);

		// With every stage cleared the draw uses the last stage's table (1.8: normal2).
		PlayerData.defaultData.lastUnlockedStage = GameDatabase.active.stageList.Length;
		Assert.Contains(FusionLotto.Lotto().characterType, normal.units.Select(u => u.characterID));
	}

	[Fact]
	public void The_tutorial_runs_once_gives_a_mushroom_unlocks_equip_and_opens_it()
	{
		// Scene(true) leaves lottotutorial unset. Opening the page grants 5000 XP within a second,
		// and Summon5 starts no draw. Summon1 then ends the tutorial, sets the key, unlocks equip
		// and moves to the equip page.
		Camera cam = Scene(true);
		PlayerData.defaultData.experience = 0;
		Hud();
		LottoPage.Show();
		EngineLoop.RunSeconds(1);
		Assert.Equal(5000, PlayerData.defaultData.experience);
		TapNamed(cam, "Summon5");
		Assert.False(LottoButton.isProcessing);

		TapNamed(cam, "Summon1");
		Assert.Equal(1, PlayerPrefs.GetInt("lottotutorial"));
		Assert.True(GameUtility.IsFeatureUnlocked("equip"));
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage is EquipPage, 12));
		Assert.Contains(PlayerData.defaultData.characterInventory, i => i.characterType == "Mushroom" && i.level == 0);

		// Reopening gives no second grant: 4500 is 5000 less Summon1's 500. Close now leads to the
		// equip page.
		LottoPage.Show();
		EngineLoop.RunSeconds(1);
		Assert.Equal(4500, PlayerData.defaultData.experience);
		TapNamed(cam, "Close");
		Assert.IsType<EquipPage>(Page.currentPage);
	}
}

/*
 * Covers the dictionary page opened from the map, the character viewer dialog, the compact
 * CharacterView2, and the unlock flow after a won battle, driven through menu and battle scenes
 * with EngineLoop. xUnit calls Dispose after each test, which clears the menu scene and runs
 * MapTests.Clean so the next test starts without them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Dictionary (J27), character views (J28) and new characters (J29).</summary>
public class DictionaryTests : System.IDisposable
{
	public void Dispose()
	{
		MenuScene.Clear();
		MapTests.Clean();
	}

	[Fact]
	public void The_dictionary_opens_from_its_button_pages_the_animals_and_closes_to_the_map()
	{
		World.Fresh();
		GameUtility.UnlockFeature("dic");
		MapTests.Later(7);
		MenuScene.Build();
		Assert.True(EngineLoop.RunUntil(() => Page.currentPage == MenuScene.map, 5f));
		MapTests.Tap(World.Button<Button_DictionaryShow>(new Vector3(-6, -3, 0)));

		DictionaryPage page = Assert.IsType<DictionaryPage>(Page.currentPage);
		DictionaryController pages = page.GetComponentInChildren<DictionaryController>();
		EngineLoop.Step(2);
		// Two frames after opening, the page lists the Animals in order, with Rabbit focused and
		// playing its attack.
		Assert.Equal(new[] { "Rabbit", "Mole", "Crow" }, pages.itemsObjec.Cast<Transform>().Select(t => t.GetComponent<DictionaryCharacter>().data.id));
		Assert.Equal("Rabbit", pages.mNameText.text);
		Assert.True(pages.GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Attacking"));

		Camera cam = MenuScene.camera;
		// A drag of 4 world units to the left turns the page one column on, to Mole.
		EngineLoop.Drag(cam.WorldToScreenPoint(new Vector3(2, 0, 0)), cam.WorldToScreenPoint(new Vector3(-2, 0, 0)), 30);
		EngineLoop.RunSeconds(2);
		Assert.Equal(1, pages.focusColumn);
		Assert.Equal("Mole", pages.mNameText.text);
		Assert.Equal("Digs slowly forward and takes a lot of beating.", pages.mDescriptionText.text);

		// The page closes through DailyTip.mInstance's close button. After that the page is
		// destroyed, and the map is current again with its bar animating.
		MapTests.Tap(DailyTip.mInstance.mCloseButton);
		EngineLoop.RunSeconds(1);
		Assert.True(page == null);
		Assert.Same(MenuScene.map, Page.currentPage);
		Assert.True(MenuScene.bar.animation.isPlaying);
	}

	[Fact]
	public void The_character_viewer_shows_a_character_and_its_close_button_calls_back()
	{
		World.Fresh();
		Camera cam = World.UICamera();
		CharacterViewerDialog closed = null;
		CharacterViewerDialog dialog = CharacterViewerDialog.CreateInstance();
		// The close callback receives the dialog itself.
		dialog.Show(new CharacterItemData("Mushroom", 1), "NEW VEGE", d => closed = d);

		Assert.Equal("NEW VEGE", dialog.mTitle.text);
		Assert.Equal("Mushroom", dialog.mName.text);
		Assert.Equal("Mushroom", dialog.mCharacter.Library.name);
		Assert.True(dialog.mCharacter.gameObject.activeSelf);
		World.Tap(cam, dialog.mCloseButton.transform.position);
		Assert.Same(dialog, closed);
	}

	// Mushroom: level 0 HP 200, attack 30, speed 0.3; upgrades to 240/36/0.3 and 300/45/0.35.
	[Theory]
	[InlineData(0, 200, 30, 0.3f)]
	[InlineData(1, 240, 36, 0.3f)]
	[InlineData(2, 300, 45, 0.35f)]
	public void The_viewer_bars_measure_the_level_against_the_last_upgrade(int pLevel, float pHP, float pAttack, float pSpeed)
	{
		World.Fresh();
		CharacterViewerDialog dialog = CharacterViewerDialog.CreateInstance();
		dialog.Show(new CharacterItemData("Mushroom", pLevel), "", null);

		// Each bar is the value over the last upgrade's value: level over 2, HP over 300, attack
		// over 45, speed over 0.35. At level 1, for example, the level bar reads 0.5 and HP reads
		// 240 / 300 = 0.8. The tuples check each bar and its count text together.
		Assert.Equal((pLevel / 2f, pLevel + ""), (dialog.mLevel.mBar.Value, dialog.mLevel.mCount.text));
		Assert.Equal((pHP / 300, pHP + ""), (dialog.mHP.mBar.Value, dialog.mHP.mCount.text));
		Assert.Equal((pAttack / 45, pAttack + ""), (dialog.mAttack.mBar.Value, dialog.mAttack.mCount.text));
		Assert.Equal(pSpeed / 0.35f, dialog.mAgility.mBar.Value, 4);
	}

	[Theory]
	[InlineData(0, 1, "Mushroom")]
	[InlineData(1, 2, "Mushroom")]
	[InlineData(2, 3, "MushroomEvo")]
	public void A_compact_view_shows_stars_by_level_and_the_evolved_form_from_three(int pLevel, int pStars, string pAnimation)
	{
		World.Fresh();
		CharacterView2 view = World.Create<CharacterView2>("View", delegate(CharacterView2 v)
		{
			v.mLevel = Child<tk2dTextMesh>(v, "Level");
			v.mEXP = Child<tk2dUIProgressBar>(v, "EXP");
			v.mCharacter = Child<tk2dSpriteAnimator>(v, "Character");
			v.mStars = new[] { 1, 2, 3 }.Select(i => new GameObject("Star" + i)).ToArray();
		});
		CharacterItemData item = new CharacterItemData("Mushroom", pLevel);
		// exp is set to a quarter of maxExp, so the bar must read 0.25. The label and the star
		// count are both level + 1, and level 2 switches to the evolved animation.
		item.exp = item.maxExp / 4;
		view.characterData = item;
		EngineLoop.RunSeconds(0.2f);

		Assert.Equal("Lv " + (pLevel + 1), view.mLevel.text);
		Assert.Equal(pStars, view.mStars.Count(s => s.activeSelf));
		Assert.Equal(0.25f, view.mEXP.Value);
		Assert.Equal(pAnimation, view.mCharacter.Library.name);
		Assert.True(view.mCharacter.gameObject.activeSelf);
	}

	static T Child<T>(Component pParent, string pName) where T : Component
	{
		// Creates a named child GameObject under pParent and adds T to it, so the view's fields
		// point at real components.
		GameObject go = new GameObject(pName);
		go.transform.parent = pParent.transform;
		return go.AddComponent<T>();
	}

	[Fact]
	public void A_won_stage_unlocks_and_reveals_its_character_then_the_win_page_and_the_menu_mark_it()
	{
		// With lastUnlockedStage at 1, winning stage 2 unlocks Mushroom. The unlock is checked in
		// the saved data loaded by device id, and the unlocker is shown before any win page.
		BattleScene.Open(2, p => p.lastUnlockedStage = 1);
		TowerDefenseGameplay.Gameover(BattleScene.player, BattleScene.ai);
		CharacterUnlocker unlocker = Object.FindObjectOfType<CharacterUnlocker>();
		Assert.True(PlayerData.Load(SystemInfo.deviceUniqueIdentifier).GetCharacterUnlocked("Mushroom"));
		Assert.Equal(new[] { "Mushroom" }, TowerDefenseGameplay.unlockedCharacters);
		Assert.Equal("Mushroom", unlocker.mName2.text);
		Assert.Null(Object.FindObjectOfType<LevelEnderWinner>());

		EngineLoop.RunSeconds(1.2f);
		World.Tap(BattleScene.mainCamera, unlocker.mWorldItem.transform.position);
		Assert.True(EngineLoop.RunUntil(() => unlocker.mButton.gameObject.activeInHierarchy, 2f));
		Assert.False(unlocker.mWorldItem.activeSelf);
		// A second click finds the callback used and does nothing.
		for (int i = 0; i < 2; i++)
			World.Tap(BattleScene.uiCamera, unlocker.mButton.transform.position);
		// Exactly one win page exists, even after the button was tapped twice.
		LevelEnderWinner win = Assert.Single(Object.FindObjectsOfType<LevelEnderWinner>());

		EngineLoop.RunSeconds(2.1f);
		World.Tap(BattleScene.uiCamera, win.transform.Find("Menu").position);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName.StartsWith("Mainmenu"), 3f));
		MenuScene.Build();
		// Back in the main menu, the bar's upgrade button carries a NewLabel child for the new
		// character.
		Assert.Equal("NewLabel(Clone)", MenuScene.bar.mUpgrade.transform.GetChild(0).name);
	}

	// Stage 2 unlocks Mushroom; replayed with it unlocked, or stage 4 that unlocks none.
	[Theory]
	[InlineData(2, true)]
	[InlineData(4, false)]
	public void A_win_with_nothing_new_to_unlock_shows_the_win_page_at_once(int pStage, bool pUnlocked)
	{
		BattleScene.Open(pStage, p => { p.lastUnlockedStage = 5; p.SetCharacterUnlocked("Mushroom", pUnlocked); });
		TowerDefenseGameplay.Gameover(BattleScene.player, BattleScene.ai);

		// With nothing new to unlock, no unlocker is made, and the win page is there as soon as
		// Gameover returns.
		Assert.Null(Object.FindObjectOfType<CharacterUnlocker>());
		Assert.NotNull(Object.FindObjectOfType<LevelEnderWinner>());
		Assert.Empty(TowerDefenseGameplay.unlockedCharacters);
	}
}

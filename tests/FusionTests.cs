/*
 * Tests the fusion page and FusionLotto.Fuse, and holds the scene, item lookup and drag helpers
 * that EquipTests and LottoTests reuse. Scene resets the world, replaces the inventory, marks the
 * fusion tutorial seen unless asked not to, adds a primary bar and returns the UI camera. Item
 * finds a list item by type, and Drag and Above turn world points into the touch sequence the list
 * needs. Page tests load a base and materials with Drag, then read counts, labels and saved data,
 * often after World.Restart so that only persisted values are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FusionTests
{
	/// <summary>A menu scene with its UI camera, the player owning pItems; the fusion tutorial already seen unless pTutorial.</summary>
	internal static Camera Scene(bool pTutorial, params CharacterItemData[] pItems)
	{
		World.Fresh();
		// The array is assigned as it is, so later edits to its entries, such as EquipTests
		// renaming one, change the player's inventory directly.
		PlayerData.defaultData.characterInventory = pItems;
		if(!pTutorial)
			PlayerPrefs.SetInt("fusion_tuto", 1);
		World.Create<Menu_PrimaryBar>("PrimaryBar", delegate(Menu_PrimaryBar b) { b.gameObject.AddComponent<Animation>(); b.mUpgrade = b.gameObject; });
		return World.UICamera();
	}

	internal static FusionItem Item(string pType)
	{
		// First throws InvalidOperationException when no FusionItem has the type, so a wrong type
		// fails the test at the lookup.
		return Object.FindObjectsOfType<FusionItem>().First(i => i.data.characterType == pType);
	}

	/// <summary>Holds a finger on pFrom until the list lets the item go, drags it to pTo, rests there and lifts.</summary>
	internal static void Drag(Camera pCam, Vector3 pFrom, Vector3 pTo)
	{
		// The step counts carry the timing. 20 steps after Began hold the finger until the list
		// lets go. Five Moved points walk a to b in fifths (20%, 40%, ... 100%). 12 steps let the
		// drop target react, as the highlight test reads, and 20 after Ended let the item land or
		// return.
		Vector3 a = pCam.WorldToScreenPoint(pFrom), b = pCam.WorldToScreenPoint(pTo);
		EngineLoop.Touch(a, TouchPhase.Began);
		EngineLoop.Step(20);
		for(int i = 1; i <= 5; i++)
			EngineLoop.Touch(Vector3.Lerp(a, b, i / 5f), TouchPhase.Moved);
		EngineLoop.Step(12);
		EngineLoop.Touch(b, TouchPhase.Ended);
		EngineLoop.Step(20);
	}

	/// <summary>Where the finger goes to drop on pSlot: the list picks the slot 6% of the width left and 5% of the height above the finger.</summary>
	internal static Vector3 Above(Camera pCam, MaterialSlot pSlot)
	{
		// Example on a 1280×720 screen: a slot at screen (400, 300) gives a finger at (476.8,
		// 264). The z of WorldToScreenPoint is kept, so ScreenToWorldPoint returns a point at the
		// slot's depth.
		return pCam.ScreenToWorldPoint(pCam.WorldToScreenPoint(pSlot.transform.position) + new Vector3(Screen.width * 0.06f, -Screen.height * 0.05f, 0));
	}

	[Fact]
	public void Fusing_materials_into_a_base_gives_it_their_exp_takes_the_cost_and_saves_the_inventory()
	{
		Camera cam = Scene(false, new CharacterItemData("Radish", 0), new CharacterItemData("Carrot", 0), new CharacterItemData("Mushroom", 0));
		PlayerData.defaultData.experience = 1000;
		LottoTests.Hud();
		World.Tap(cam, World.Button<Button_ShowFusion>(new Vector3(6, 3, 0)).transform.position);
		FusionPage page = Assert.IsType<FusionPage>(Page.currentPage);

		Drag(cam, Item("Radish").transform.position, page.mBaseItemHolder.transform.position);
		Assert.Equal("Radish", page.mBaseItemHolder.characterData.characterType);
		Drag(cam, Item("Carrot").transform.position, Above(cam, page.mMaterialHolder.mMaterials[0]));
		Drag(cam, Item("Mushroom").transform.position, Above(cam, page.mMaterialHolder.mMaterials[1]));
		Assert.Equal(2, page.mMaterialHolder.count);
		// 0.85 × (100 + 150) = 212.5: level 1 (100 spent) with 112.5 of 200.
		Assert.Equal(1, page.mBaseItemHolder.mFusionResult.characterData.level);
		Assert.Equal("100", page.mBaseItemHolder.mCost.text);
		Assert.Equal("Upgrade", page.mBaseItemHolder.mType.text);

		// The first Begin tap runs the fusion and charges 100 XP within 2.5 s. mGetButton collects
		// the result, and a second Begin tap then the daily tip's close button end on the equip
		// page.
		World.Tap(cam, page.mBeginFusion.transform.position);
		EngineLoop.RunSeconds(2.5f);
		Assert.Equal(900, PlayerData.defaultData.experience);
		World.Tap(cam, page.mGetButton.transform.position);
		EngineLoop.RunSeconds(1);
		World.Tap(cam, page.mBeginFusion.transform.position);
		EngineLoop.RunSeconds(2.5f);
		World.Tap(cam, DailyTip.mInstance.mCloseButton.transform.position);
		EngineLoop.RunSeconds(1);
		Assert.IsType<EquipPage>(Page.currentPage);

		// Only the radish is left after the restart, both materials used up; its level 1 and exp
		// 112.5 match the 212.5 traced above.
		World.Restart();
		CharacterItemData result = Assert.Single(PlayerData.defaultData.characterInventory);
		Assert.Equal("Radish", result.characterType);
		Assert.Equal(1, result.level);
		Assert.Equal(112.5f, result.exp, 3);
		Assert.Equal(900, PlayerData.defaultData.experience);
	}

	/// <summary>A page with pBase on the base and pMaterials on the first slots.</summary>
	static FusionPage Loaded(Camera pCam, string pBase, params string[] pMaterials)
	{
		FusionPage.Show();
		FusionPage page = (FusionPage)Page.currentPage;
		Drag(pCam, Item(pBase).transform.position, page.mBaseItemHolder.transform.position);
		for(int i = 0; i < pMaterials.Length; i++)
			Drag(pCam, Item(pMaterials[i]).transform.position, Above(pCam, page.mMaterialHolder.mMaterials[i]));
		return page;
	}

	[Theory]
	[InlineData(0, "Carrot:0", 0, 85, 1)]
	[InlineData(0, "Mushroom:1 Carrot:1", 2, 125, 3)]
	[InlineData(1, "Mushroom:2 Potato:2", 2, 300, 3)]
	public void Fusion_adds_085_of_the_materials_max_exp_levelling_up_to_the_last_upgrade(int pLevel, string pMaterials, int pNewLevel, float pNewExp, int pStars)
	{
		World.Fresh();
		// Each token is Type:level, so "Mushroom:1 Carrot:1" builds two level 1 materials. Example
		// row 1: Carrot:0 gives 0.85 × 100 = 85, short of a level, so the radish stays level 0
		// with one star. Fuse works on data alone, with no page.
		CharacterItemData[] materials = pMaterials.Split(' ').Select(m => new CharacterItemData(m.Split(':')[0], int.Parse(m.Split(':')[1]))).ToArray();
		CharacterItemData result = FusionLotto.Fuse(new CharacterItemData("Radish", pLevel), materials);
		Assert.Equal(pNewLevel, result.level);
		Assert.Equal(pNewExp, result.exp, 3);
		Assert.Equal(pStars, result.GetStars());
		// In these rows only level 2 is both max level and evolved; levels 0 and 1 must fail the
		// combined check.
		Assert.Equal(pNewLevel == 2, result.IsMaxLevel() && result.IsEvolved());
	}

	[Fact]
	public void Fusion_is_refused_without_the_xp_it_costs()
	{
		Camera cam = Scene(false, new CharacterItemData("Radish", 0), new CharacterItemData("Carrot", 0));
		// 49 XP must be short of the cost of fusing one level 0 carrot. The refusal must leave the
		// XP, and the loaded material in its slot, untouched.
		PlayerData.defaultData.experience = 49;
		FusionPage page = Loaded(cam, "Radish", "Carrot");
		World.Tap(cam, page.mBeginFusion.transform.position);
		EngineLoop.RunSeconds(0.5f);
		Assert.IsType<DialogBox>(Page.currentPage);
		Assert.Equal(49, PlayerData.defaultData.experience);
		Assert.Equal(1, page.mMaterialHolder.count);
	}

	[Fact]
	public void A_max_level_character_is_not_taken_as_base_and_a_tap_on_the_base_sends_it_back()
	{
		// A level 2 carrot is at max level, so Loaded's drag onto the base must leave the base
		// empty and the carrot visible in the list.
		Camera cam = Scene(false, new CharacterItemData("Carrot", 2), new CharacterItemData("Radish", 0), new CharacterItemData("Potato", 0));
		FusionPage page = Loaded(cam, "Carrot");
		Assert.Null(page.mBaseItemHolder.item);
		Assert.True(Item("Carrot").gameObject.activeSelf);

		Drag(cam, Item("Radish").transform.position, page.mBaseItemHolder.transform.position);
		Drag(cam, Item("Potato").transform.position, Above(cam, page.mMaterialHolder.mMaterials[0]));
		// A tap on the base with a material loaded sends the radish back and leaves the fuse
		// button disabled.
		World.Tap(cam, page.mBaseItemHolder.transform.position);
		EngineLoop.Step(20);
		Assert.Null(page.mBaseItemHolder.item);
		Assert.True(Item("Radish").gameObject.activeSelf);
		Assert.False(page.mCharacterListView.mFuseButton.enableFuse);
	}

	[Fact]
	public void A_drop_on_a_filled_slot_sends_its_material_back_and_counts_one()
	{
		Camera cam = Scene(false, new CharacterItemData("Radish", 0), new CharacterItemData("Carrot", 0), new CharacterItemData("Mushroom", 0));
		FusionPage page = Loaded(cam, "Radish", "Carrot");
		// The mushroom dropped on the carrot's slot sends the carrot back: the count stays 1
		// instead of 2. A tap on the slot then empties it.
		Drag(cam, Item("Mushroom").transform.position, Above(cam, page.mMaterialHolder.mMaterials[0]));
		Assert.Equal(1, page.mMaterialHolder.count);
		Assert.True(Item("Carrot").gameObject.activeSelf);
		World.Tap(cam, page.mMaterialHolder.mMaterials[0].transform.position);
		Assert.Equal(0, page.mMaterialHolder.count);
		Assert.False(page.mCharacterListView.mFuseButton.enableFuse);
	}

	[Fact]
	public void A_slot_shows_no_light_or_badge_once_the_item_has_left_it()
	{
		Camera cam = Scene(false, new CharacterItemData("Radish", 0), new CharacterItemData("Carrot", 0));
		MaterialSlot[] slots = Loaded(cam, "Radish").mMaterialHolder.mMaterials;
		// Built by hand rather than with Drag so the test can look between moves. The slot lights
		// while the finger is above it, and must go dark when the finger moves off to world (1, 0,
		// 0) and lifts there.
		EngineLoop.Touch(cam.WorldToScreenPoint(Item("Carrot").transform.position), TouchPhase.Began);
		EngineLoop.Step(20);
		EngineLoop.Touch(cam.WorldToScreenPoint(Above(cam, slots[0])), TouchPhase.Moved);
		EngineLoop.Step(12);
		Assert.True(slots[0].highLight);
		EngineLoop.Touch(cam.WorldToScreenPoint(new Vector3(1, 0, 0)), TouchPhase.Moved);
		EngineLoop.Step(12);
		EngineLoop.Touch(cam.WorldToScreenPoint(new Vector3(1, 0, 0)), TouchPhase.Ended);
		EngineLoop.Step(20);
		Assert.False(slots[0].highLight);
		Assert.Null(slots[0].item);

		Drag(cam, Item("Carrot").transform.position, Above(cam, slots[0]));
		// A slotted carrot puts a text mesh under the slot. Clear must remove it, and the step
		// lets the destroy take effect.
		Assert.NotNull(slots[0].GetComponentInChildren<tk2dTextMesh>());
		slots[0].Clear();
		EngineLoop.Step();
		Assert.Null(slots[0].GetComponentInChildren<tk2dTextMesh>());
	}

	[Fact]
	public void The_tutorial_gives_a_radish_leads_through_base_and_slots_once()
	{
		// The tutorial adds a radish to the one-carrot inventory when the page opens, and sets
		// fusion_tuto once base and slot are filled. Reopening the page must not add a second
		// radish.
		Camera cam = Scene(true, new CharacterItemData("Carrot", 0));
		FusionPage.Show();
		FusionPage page = (FusionPage)Page.currentPage;
		Assert.Equal(2, PlayerData.defaultData.characterInventory.Length);
		EngineLoop.RunSeconds(0.5f);
		World.Tap(cam, GameObject.Find("TutorialDialogOk(Clone)/Ok").transform.position);
		EngineLoop.RunSeconds(0.5f);
		Drag(cam, Item("Radish").transform.position, page.mBaseItemHolder.transform.position);
		EngineLoop.RunSeconds(1.5f);
		Drag(cam, Item("Carrot").transform.position, Above(cam, page.mMaterialHolder.mMaterials[0]));
		Assert.Equal(1, PlayerPrefs.GetInt("fusion_tuto"));

		Page.SetCurrentPage(null);
		EngineLoop.Step(2);
		FusionPage.Show();
		Assert.Equal(2, PlayerData.defaultData.characterInventory.Length);
	}
}

/*
 * Drives the equip page through taps and drags on the menu scene built by FusionTests.Scene,
 * checking which deploy button id each character carries, that duplicates and empty loadouts are
 * refused, and what the tutorial locks. Scene seeds three characters with the radish already on
 * deploy button 1 and sets the lotto and equip PlayerPrefs keys; the equip tutorial key is set
 * only when no tutorial is wanted. Results are read again after World.Restart, so the assertions
 * check what was saved and not only what the page shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EquipTests
{
	/// <summary>
	/// True is passed to FusionTests.Scene, so the fusion tutorial key stays unset here. A
	/// deployButtonID of 1 puts the radish in slots[0]: in these tests slot i carries id i + 1.
	/// </summary>
	static Camera Scene(bool pTutorial = false)
	{
		CharacterItemData radish = new CharacterItemData("Radish", 0);
		radish.deployButtonID = 1;
		Camera cam = FusionTests.Scene(true, radish, new CharacterItemData("Carrot", 0), new CharacterItemData("Mushroom", 1));
		if(!pTutorial)
			PlayerPrefs.SetInt("equip_tut", 1);
		PlayerPrefs.SetInt("lotto", 1);
		PlayerPrefs.SetInt("equip", 1);
		return cam;
	}

	[Fact]
	public void Characters_dropped_on_deploy_slots_get_their_ids_a_tap_takes_them_off_and_leaving_saves()
	{
		Camera cam = Scene();
		World.Tap(cam, World.Button<Button_Inventory>(new Vector3(6, 3, 0)).transform.position);
		EquipPage page = Assert.IsType<EquipPage>(Page.currentPage);
		MaterialSlot[] slots = page.mMaterialHolder.mMaterials;
		Assert.Equal("Radish", slots[0].item.data.characterType);

		// The carrot dropped on slots[6] gets id 7, the slot index plus one. Tapping slots[0]
		// sends the radish back with id 0, and the 20 steps let that return finish before the slot
		// is read.
		FusionTests.Drag(cam, FusionTests.Item("Carrot").transform.position, FusionTests.Above(cam, slots[6]));
		Assert.Equal(7, slots[6].item.data.deployButtonID);
		World.Tap(cam, slots[0].transform.position);
		EngineLoop.Step(20);
		Assert.Null(slots[0].item);
		Assert.Equal(0, FusionTests.Item("Radish").data.deployButtonID);

		// Leaving through the daily tip's close button ends with no current page. After the
		// restart the saved inventory reads Carrot, Mushroom, Radish, not the order Scene gave,
		// with only the carrot deployed.
		World.Tap(cam, DailyTip.mInstance.mCloseButton.transform.position);
		EngineLoop.RunSeconds(1);
		Assert.Null(Page.currentPage);
		World.Restart();
		Assert.Equal(new[] { "Carrot:7", "Mushroom:0", "Radish:0" },
			PlayerData.defaultData.characterInventory.Select(i => i.characterType + ":" + i.deployButtonID));
	}

	[Fact]
	public void A_second_character_of_a_type_already_slotted_is_refused()
	{
		Camera cam = Scene();
		// Renaming the second entry gives two radishes, one already slotted through deployButtonID
		// 1. After two steps the test expects exactly one Radish FusionItem in the scene, the one
		// not slotted.
		PlayerData.defaultData.characterInventory[1].characterType = "Radish";
		EquipPage.Show();
		MaterialSlot[] slots = ((EquipPage)Page.currentPage).mMaterialHolder.mMaterials;
		EngineLoop.Step(2);
		FusionItem second = Object.FindObjectsOfType<FusionItem>().Single(i => i.data.characterType == "Radish");
		FusionTests.Drag(cam, second.transform.position, FusionTests.Above(cam, slots[1]));
		Assert.Null(slots[1].item);
		Assert.Equal(0, second.data.deployButtonID);
		Assert.True(second.gameObject.activeSelf);
		EngineLoop.RunSeconds(0.5f);
		Assert.IsType<DialogBox>(Page.currentPage);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Leaving_is_refused_with_no_character_equipped(bool pByTip)
	{
		Camera cam = Scene();
		// With the radish's id cleared nothing is equipped. Both ways out, the tip's close button
		// or the object named Close, must raise a DialogBox, and its OK keeps the equip page open.
		PlayerData.defaultData.characterInventory[0].deployButtonID = 0;
		EquipPage.Show();
		EngineLoop.Step(2);
		World.Tap(cam, pByTip ? DailyTip.mInstance.mCloseButton.transform.position : GameObject.Find("Close").transform.position);
		EngineLoop.RunSeconds(1);
		Assert.IsType<DialogBox>(Page.currentPage);
		World.Tap(cam, DialogBox.instance.mOk.transform.position);
		Assert.IsType<EquipPage>(Page.currentPage);
	}

	[Fact]
	public void The_tutorial_locks_the_page_until_a_character_is_slotted_once()
	{
		// Scene(true) leaves equip_tut unset, so the page starts locked: lotto disabled and the
		// tip's close collider off. The tutorial needs its Ok taps with the waits between them;
		// once the carrot is slotted the key is 1 and both unlock.
		Camera cam = Scene(true);
		EquipPage.Show();
		EquipPage page = (EquipPage)Page.currentPage;
		Assert.False(page.mLotto.enabled);
		Assert.False(DailyTip.mInstance.mCloseButton.collider.enabled);
		EngineLoop.RunSeconds(0.5f);
		World.Tap(cam, GameObject.Find("TutorialDialogOk(Clone)/Ok").transform.position);
		EngineLoop.RunSeconds(1.5f);
		FusionTests.Drag(cam, FusionTests.Item("Carrot").transform.position, FusionTests.Above(cam, page.mMaterialHolder.mMaterials[1]));
		EngineLoop.RunSeconds(0.5f);
		World.Tap(cam, GameObject.Find("TutorialDialogOk(Clone)/Ok").transform.position);
		Assert.Equal(1, PlayerPrefs.GetInt("equip_tut"));
		Assert.True(page.mLotto.enabled && page.mFusion.enabled);
		Assert.True(DailyTip.mInstance.mCloseButton.collider.enabled);

		// Showing the page again after the tutorial finished must not create a new tutorial
		// dialog.
		Page.SetCurrentPage(null);
		EngineLoop.Step(2);
		EquipPage.Show();
		Assert.True(page.mLotto.enabled);
		Assert.Null(GameObject.Find("TutorialDialogOk(Clone)"));
	}
}

/*
 * Tests the tutorial overlays on bare buttons, item holders, character views and the built menu
 * scene, each reporting through a callback into a shared status list. Setup gives every test a
 * fresh world, UI camera, empty status list and a default target button, and Tap hits a component
 * at its world position. The tests pin what reports Success or Canceled, when buttons unlock and
 * overlays appear, and when the battle tutorial leaves and returns.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : System.IDisposable
{
	/// <summary>
	/// Clearing after each test matters for the battle test, which builds the whole menu scene.
	/// </summary>
	public void Dispose()
	{
		MenuScene.Clear();
	}

	/// <summary>A slot that only keeps its item (the slot's own visuals are fusion's).</summary>
	class PlainSlot : MaterialSlot
	{
		public override FusionItem item { get; set; }
	}

	/// <summary>
	/// Shared by Setup, Tap and the tests and reset by Setup; World's assembly attribute turns off
	/// parallel test runs.
	/// </summary>
	static Camera mCam;
	static List<eStatus> mStatuses;

	static tkButton Setup()
	{
		World.Fresh();
		mCam = World.UICamera();
		mStatuses = new List<eStatus>();
		return World.Button<tkButton>(new Vector3(2, -2, 0));
	}

	static void Tap(Component pTarget)
	{
		World.Tap(mCam, pTarget.transform.position);
	}

	[Fact]
	public void A_tutorial_dialog_locks_its_button_until_shown_then_succeeds_on_its_click()
	{
		tkButton button = Setup();
		// Right after Show the target's collider is off and 0.2 s later it is on, so the button
		// cannot be pressed before the dialog is up.
		TutorialDialog dialog = TutorialDialog.Show(button, "Press the button!", "Battle", mStatuses.Add, "TutorialDialog", true);
		Assert.False(button.collider.enabled);
		EngineLoop.RunSeconds(0.2f);
		Assert.True(button.collider.enabled);
		Assert.Equal("Press the button!", dialog.mMsg.text);
		Assert.Equal("Battle", dialog.mTitle.text);

		Tap(button);
		Assert.Equal(new[] { eStatus.Success }, mStatuses);
		EngineLoop.RunSeconds(0.2f);
		Assert.True(dialog == null);
	}

	[Fact]
	public void A_shown_tutorial_of_two_steps_keeps_its_message_and_succeeds_on_the_second_click()
	{
		tkButton first = Setup();
		tkButton second = World.Button<tkButton>(new Vector3(-2, -2, 0));
		TutorialDialog dialog = TutorialDialog.Show(null, "Press both buttons!", "", mStatuses.Add);
		// Targets set after Show but before the 0.2 s run are the ones used: tapping both in order
		// gives a single Success and the message stays.
		dialog.mTargetButtons = new[] { first, second };
		EngineLoop.RunSeconds(0.2f);

		Tap(first);
		Tap(second);
		Assert.Equal(new[] { eStatus.Success }, mStatuses);
		Assert.Equal("Press both buttons!", dialog.mMsg.text);
	}

	[Fact]
	public void A_failed_button_cancels_the_tutorial()
	{
		tkButton button = Setup();
		tkButton wrong = World.Button<tkButton>(new Vector3(-2, -2, 0));
		TutorialDialog dialog = TutorialDialog.Show(button, "Press the button!", "", mStatuses.Add);
		// A tap on a button listed as failed reports Canceled instead of Success.
		dialog.mFailedButtons = new[] { wrong };
		EngineLoop.RunSeconds(0.2f);

		Tap(wrong);
		Assert.Equal(new[] { eStatus.Canceled }, mStatuses);
	}

	[Fact]
	public void A_timed_tutorial_succeeds_without_a_click()
	{
		tkButton button = Setup();
		// The last argument times the tutorial: nothing by 0.9 s, Success by 1.1 s, with no tap at
		// all.
		TutorialDialog.Show(button, "Watch!", "", mStatuses.Add, "TutorialDialog", false, 1f);
		EngineLoop.RunSeconds(0.9f);
		Assert.Empty(mStatuses);
		EngineLoop.RunSeconds(0.2f);
		Assert.Equal(new[] { eStatus.Success }, mStatuses);
	}

	[Fact]
	public void A_delayed_ok_dialog_hides_itself_and_its_spotlights_until_the_delay_ends()
	{
		Setup();
		// The trailing 0.3 delays the dialog: at first every renderer, the added spotlight's
		// included, is off and its first target button takes no taps; by 0.4 s all render and that
		// button succeeds.
		TutorialDialog dialog = TutorialDialog.Show(null, "Equip different kinds of Veges!", "Vege Barracks", mStatuses.Add, "TutorialDialogOk", true, 0f, 0.3f);
		EngineLoop.Step();
		FocusEffect spot = dialog.AddSpotlight(new Vector3(1, 1, 5), new Vector3(0.5f, 0, 0));
		Assert.Equal(new Vector3(1, 1, 0), spot.transform.position);
		Assert.All(dialog.GetComponentsInChildren<Renderer>(), r => Assert.False(r.enabled));
		Assert.False(dialog.mTargetButtons[0].collider.enabled);

		EngineLoop.RunSeconds(0.4f);
		Assert.All(dialog.GetComponentsInChildren<Renderer>(), r => Assert.True(r.enabled));
		Tap(dialog.mTargetButtons[0]);
		Assert.Equal(new[] { eStatus.Success }, mStatuses);
	}

	[Fact]
	public void A_holder_tutorial_slides_its_arrow_and_succeeds_on_an_item_added_after_a_second()
	{
		Setup();
		PlainSlot slot = World.Create<PlainSlot>("Slot", delegate(PlainSlot s) { s.gameObject.AddComponent<MeshRenderer>(); });
		ItemHolder holder = World.Button<ItemHolder>(new Vector3(0, 2, 0), delegate(ItemHolder h) { h.mMaterials = new MaterialSlot[] { slot }; });
		FusionItem item = World.Button<FusionItem>(new Vector3(0, -2, 0));
		HolderTutorial.Show(Vector3.zero, holder, new Vector3(0, -2, 0), new Vector3(0, 2, 0), "Drag the Vege to the base!", "Fusion Time", mStatuses.Add);
		FocusEffect[] spots = Object.FindObjectsOfType<FocusEffect>();
		Assert.Equal(2, spots.Length);
		// Two spotlights are made and exactly one shows an arrow, which moves upwards over half a
		// second.
		Transform arrow = spots.Single(s => s.mArrow.gameObject.activeSelf).mArrow;
		float startY = arrow.position.y;

		EngineLoop.RunSeconds(0.5f);
		Assert.True(arrow.position.y > startY);
		// An item added before the first second has passed is ignored; removed and added again
		// after it, the same item gives Success.
		holder.AddMaterial(item);
		Assert.Empty(mStatuses);
		EngineLoop.RunSeconds(1f);
		holder.RemoveMaterial(item);
		holder.AddMaterial(item);
		Assert.Equal(new[] { eStatus.Success }, mStatuses);
	}

	/// <summary>
	/// The animator child is set as mCharacter while the view is still inactive, before its Awake
	/// runs.
	/// </summary>
	static BaseCharacterView View()
	{
		return World.Create<BaseCharacterView>("View", delegate(BaseCharacterView v)
		{
			GameObject anim = new GameObject("Character");
			anim.transform.parent = v.transform;
			v.mCharacter = anim.AddComponent<tk2dSpriteAnimator>();
		});
	}

	[Fact]
	public void A_holder_tutorial_on_a_view_succeeds_when_the_view_gets_a_character()
	{
		Setup();
		BaseCharacterView view = View();
		HolderTutorial.Show(Vector3.zero, view, new Vector3(0, -2, 0), new Vector3(0, 2, 0), "Drag the Vege to the base!", "Fusion Time", mStatuses.Add);
		EngineLoop.RunSeconds(0.2f);

		// Giving the view a character reports Success and leaves the view's mOnSetItem cleared.
		view.characterData = new CharacterItemData("Radish", 0, 0f);
		Assert.Equal(new[] { eStatus.Success }, mStatuses);
		Assert.Null(view.mOnSetItem);
	}

	[Fact]
	public void A_character_view_tutorial_lights_each_arrow_and_succeeds_when_the_view_gets_a_character()
	{
		Setup();
		BaseCharacterView view = View();
		CharacterViewTutorial.Show(view, "Tap a Vege to see it!", "Vege Profile", new[] { Vector3.zero, Vector3.one }, mStatuses.Add);
		Assert.Equal(2, Object.FindObjectsOfType<FocusEffect>().Length);
		EngineLoop.RunSeconds(0.2f);

		view.characterData = new CharacterItemData("Radish", 0, 0f);
		Assert.Equal(new[] { eStatus.Success }, mStatuses);
		Assert.Null(view.mOnSetItem);
	}

	[Fact]
	public void The_battle_tutorial_leaves_on_the_stage_tap_and_comes_back_when_the_stage_dialog_closes()
	{
		World.Fresh();
		MenuScene.Build();
		// RunUntil waits up to 5 s of engine time for the battle tutorial to appear.
		Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<StartBattleTutorial>() != null, 5f));
		EngineLoop.Step();

		World.Tap(MenuScene.camera, MapLocation.active.transform.position);
		Assert.True(Page.currentPage is PlayDialog);
		Assert.Null(Object.FindObjectOfType<StartBattleTutorial>());

		// The close button starts inactive, so the search includes inactive children and then
		// waits up to 3 s for it to show.
		Button_ClosePlayDialog close = Page.currentPage.GetComponentInChildren<Button_ClosePlayDialog>(true);
		Assert.True(EngineLoop.RunUntil(() => close.gameObject.activeInHierarchy, 3f));
		World.Tap(MenuScene.camera, close.transform.position);
		// Closing returns to the map page and brings the tutorial back with map panning off.
		Assert.Same(MenuScene.map, Page.currentPage);
		Assert.NotNull(Object.FindObjectOfType<StartBattleTutorial>());
		Assert.False(MenuScene.panner.enabled);
	}
}

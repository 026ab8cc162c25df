// The database editor (J7): DebugScene's buttons and the runtime inspector it draws, driven through
// the engine stand-in's IMGUI (clicks by label, typing by shown text), with the cloud stand-in.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Inherits LocalCloud, so each test gets a fresh world and its own cloud server, which Dispose
/// stops.
/// </summary>
public class DebugSceneTests : LocalCloud
{
	/// <summary>Clicks each button or foldout label in turn, one frame each.</summary>
	static void Click(params string[] pLabels)
	{
		foreach (string label in pLabels)
		{
			EngineLoop.ClickButton(label);
			// One frame after each click lets the GUI redraw with the opened foldout before the
			// next label is looked for.
			EngineLoop.Step();
		}
	}

	static void Type(string pShown, string pNew)
	{
		EngineLoop.TypeText(pShown, pNew);
		EngineLoop.Step();
	}

	/// <summary>True once a frame drawn after the last click shows pText.</summary>
	static bool Shows(string pText)
	{
		// Stepping first lets the last click be handled. The wait then allows up to 10 s for the
		// reply to show.
		EngineLoop.Step();
		return EngineLoop.RunUntil(() => EngineLoop.guiTexts.Contains(pText), 10f);
	}

	static void Open()
	{
		World.Create<DebugScene>("DebugScene");
		// One frame draws the scene's first GUI before any click.
		EngineLoop.Step();
	}

	[Fact]
	public void An_edit_deep_in_the_database_is_saved_by_Save()
	{
		Open();
		// The foldouts open down to the first character, whose shown "20" is retyped.
		// GameDatabase.Load then reads the saved file.
		Click("GameDatabase", "charactersSets", "characters");
		Type("20", "27.5");
		Click("Save");
		Assert.Equal(27.5f, GameDatabase.Load("gameDB").charactersSets[0].characters[0].baseAttack);
	}

	[Fact]
	public void The_database_goes_to_the_cloud_and_comes_back_over_a_local_change()
	{
		Open();
		Click("GameDatabase", "gameTips");
		Type("Radishes are cheap: send them early.", "From the cloud");
		Click("SaveToServer");
		Assert.True(Shows("Success"));
		// The local change is saved to disk. UpdateFromServer must replace it with the cloud's
		// tip, keep the local one in gameDBBK, and then load lastLoadedScene, set here to
		// DebugScene.
		GameDatabase.active.gameTips[0] = "Local";
		GameDatabase.active.Save();
		BaseScene.lastLoadedScene = "DebugScene";

		Click("UpdateFromServer");
		Assert.True(Shows("Success"));
		Assert.Equal("From the cloud", GameDatabase.active.gameTips[0]);
		Assert.Equal("Local", GameDatabase.Load("gameDBBK").gameTips[0]);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "DebugScene", 10f));
	}

	[Fact]
	public void Without_the_database_on_the_cloud_or_without_the_cloud_the_status_is_Failed()
	{
		Open();
		// This test's server has never received a SaveToServer, so the update fails. With the
		// server stopped, the save fails too and leaves the local file unchanged.
		Click("UpdateFromServer");
		Assert.True(Shows("Failed"));
		server.Stop();
		Click("SaveToServer");
		Assert.True(Shows("Failed"));
		Assert.Equal("Radishes are cheap: send them early.", GameDatabase.Load("gameDB").gameTips[0]);
	}

	[Fact]
	public void ResetSavedData_clears_the_prefs_and_the_player_and_Reload_goes_to_the_intro()
	{
		// A pref and a saved cash value are set for ResetSavedData to wipe. After a restart, cash
		// equals the database's default.
		PlayerPrefs.SetString("lstupdate", "x");
		PlayerData.defaultData.cash = 12345;
		PlayerData.defaultData.Save();
		Open();
		Click("ResetSavedData");
		Assert.False(PlayerPrefs.HasKey("lstupdate"));
		World.Restart();
		Assert.Equal(GameDatabase.active.defaultMainPlayerData.cash, PlayerData.defaultData.cash);

		GameDatabase old = GameDatabase.active;
		// Reload swaps in a new active database and goes to the intro scene.
		Click("Reload");
		Assert.NotSame(old, GameDatabase.active);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "IntroScene_HDPI", 10f));
	}

	/// <summary>Fields of kinds the database has no examples of, edited through the inspector's root.</summary>
	class Sample
	{
		public int negative = -5;
		public int[] ints = { 3, 4 };
		public float[] floats = { 0.5f };
	}

	[Fact]
	public void Arrays_grow_keeping_their_values_and_a_negative_number_keeps_its_sign()
	{
		Sample sample = new Sample();
		Inspector.RenderObject(sample);
		World.SetStatic(typeof(DefaultViewer), "mLastTest", 0f);
		Click("Sample", "ints", "floats");
		// The first elements are being retyped (emptied) while the counts go up.
		EngineLoop.TypeText("3", "");
		Type("0.5", "");
		// The shown counts are raised: ints from 2 to 3 and floats from 1 to 2. After Apply, ints
		// reads 3, 4, 0, floats reads 0.5, 0, and negative keeps −5.
		EngineLoop.TypeText("2", "3");
		Type("1", "2");
		EngineLoop.RunSeconds(0.5f);
		Click("Apply");
		Assert.Equal(-5, sample.negative);
		Assert.Equal(new[] { 3, 4, 0 }, sample.ints);
		Assert.Equal(new[] { 0.5f, 0f }, sample.floats);
	}

	[Fact]
	public void An_object_array_opens_with_its_elements_closed()
	{
		Open();
		Click("GameDatabase", "defenseUpgrade");
		// The element label "0" is drawn, but an element's fields only appear once its label is
		// clicked.
		Assert.Contains("0", EngineLoop.guiTexts);
		Assert.DoesNotContain("expRequired", EngineLoop.guiTexts);
		Click("1");
		Assert.Contains("expRequired", EngineLoop.guiTexts);
	}

	[Fact]
	public void Deleting_a_paged_element_shows_the_next_one_and_at_last_Empty()
	{
		Open();
		Click("GameDatabase", "items");
		Assert.Contains("xp100", EngineLoop.guiTexts);
		// "-" deletes the shown element, and the next one takes its place. The loop deletes all
		// the rest, which leaves "Empty!".
		Click("-");
		Assert.Contains("xp500", EngineLoop.guiTexts);
		Assert.DoesNotContain("xp100", EngineLoop.guiTexts);
		for (int i = GameDatabase.active.items.Length - 1; i > 0; i--)
			Click("-");
		Assert.Contains("Empty!", EngineLoop.guiTexts);
	}

	[Fact]
	public void A_text_field_takes_a_null_string_on_every_frame()
	{
		DefaultViewer viewer = (DefaultViewer)Inspector.RenderObject(new Sample());
		// A null value shows as an empty string, on the first frame and again on the next.
		Assert.Equal("", viewer.StringField(0, "note", null, 1));
		EngineLoop.Step();
		Assert.Equal("", viewer.StringField(0, "note", null, 1));
	}

	[Theory]
	[InlineData("", 1e20f)]
	[InlineData("de-DE", 0.5f)]
	public void A_number_field_keeps_its_exponent_and_decimal_comma(string pCulture, float pValue)
	{
		DefaultViewer viewer = (DefaultViewer)Inspector.RenderObject(new Sample());
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The culture is switched only around FloatField and restored right after it. 1e20 must
		// keep its exponent, and 0.5 must survive the German decimal comma.
		CultureInfo.CurrentCulture = new CultureInfo(pCulture);
		World.SetStatic(typeof(DefaultViewer), "mLastTest", -1f);
		float shown = viewer.FloatField(0, "x", pValue, 1);
		CultureInfo.CurrentCulture = culture;
		Assert.Equal(pValue, shown);
	}

	[Fact]
	public void A_read_only_text_field_returns_its_own_text_after_another_field_took_the_event()
	{
		DefaultViewer viewer = (DefaultViewer)Inspector.RenderObject(new Sample());
		// Using the current event first stands for another field having taken it. The later field
		// must still return its own shown text.
		Event.current.Use();
		viewer.StringField(0, "typed", "typed", 1);
		Assert.Equal("shown", viewer.StringField(0, "label", "shown", 2, false, true));
	}

	[Fact]
	public void A_stamp_with_more_item_ids_than_the_database_has_items_draws_and_grows()
	{
		// n is one more than the database's item count. The count is raised to n + 1, and an
		// "item" label must be drawn for each element.
		int n = GameDatabase.active.items.Length + 1;
		Inspector.RenderObject(new StampData { itemIDs = Enumerable.Repeat("xp500", n).ToArray() });
		Click("StampData", "itemIDs");
		EngineLoop.PressKey(KeyCode.Return);
		Type(n.ToString(), (n + 1).ToString());
		Assert.Equal(n + 1, EngineLoop.guiTexts.Count(t => t == "item"));
	}
}

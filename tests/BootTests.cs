/*
 * Covers start-up and scene loading. The boot scene fades in and loads the intro for the screen's
 * aspect. The database update fails without a connection and succeeds from a local cloud server.
 * Scene-load buttons and the aspect suffix are checked for several screen sizes, each after
 * World.Fresh resets the simulated world.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void Boot_fades_in_and_loads_the_intro_of_the_screen_aspect()
	{
		World.Fresh(1280, 720);
		InitScene init = World.Create<InitScene>("InitScene", delegate(InitScene s)
		{
			s.mText = new GameObject("Text").AddComponent<tk2dTextMesh>();
		});
		Assert.NotNull(Object.FindObjectOfType<Fader>());

		// 1280×720 is about 1.78, so the HDPI intro loads, after DummyScene.
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "IntroScene_HDPI", 10f));
		Assert.Equal(new[] { "DummyScene", "IntroScene_HDPI" }, EngineLoop.loadedLevels.ToArray());
		Assert.Equal("IntroScene", BaseScene.lastLoadedScene);
	}

	[Fact]
	public void Database_update_without_a_connection_fails()
	{
		World.Fresh();
		// A last update 13 hours old makes an update attempt due.
		PlayerPrefs.SetString("lstupdate", System.DateTimeOffset.Now.AddHours(-13).ToString());
		List<GameDatabase.eUpdateStatus> statuses = new List<GameDatabase.eUpdateStatus>();
		GameDatabase.UpdateIfAvailable(statuses.Add);

		Assert.True(EngineLoop.RunUntil(() => statuses.Count > 0, 5f));
		Assert.Equal(new[] { GameDatabase.eUpdateStatus.Failed }, statuses.ToArray());
	}

	[Fact]
	public void A_first_start_updates_the_database_from_the_cloud()
	{
		using (LocalCloud cloud = new LocalCloud())
		{
			// Requests for that host are routed to the local cloud server.
			EngineLoop.hostMap["www.google.com"] = "127.0.0.1:" + cloud.server.port;
			bool saved = false;
			GameDatabase.active.gameTips[0] = "From the cloud";
			GameDatabase.active.SaveToServer(s => saved = true);
			Assert.True(EngineLoop.RunUntil(() => saved, 5f));
			// Clearing the loaded database makes GameDatabase.active come from the update, which
			// brings back the tip saved to the server.
			World.SetStatic(typeof(GameDatabase), "mActive", null);

			List<GameDatabase.eUpdateStatus> statuses = new List<GameDatabase.eUpdateStatus>();
			GameDatabase.UpdateIfAvailable(statuses.Add);
			Assert.True(EngineLoop.RunUntil(() => statuses.Count > 1, 5f));
			Assert.Equal(new[] { GameDatabase.eUpdateStatus.Started, GameDatabase.eUpdateStatus.Success }, statuses.ToArray());
			Assert.Equal("From the cloud", GameDatabase.active.gameTips[0]);
		}
	}
}

public class SceneChangeTests
{
	[Fact]
	public void A_released_load_button_fades_out_and_loads_its_scene()
	{
		World.Fresh(1024, 768);
		Camera cam = World.UICamera();
		World.Button<Button_LoadScene>(Vector3.zero, delegate(Button_LoadScene b)
		{
			b.scene2Load = "Mainmenu";
			b.hasAvailableAspects = true;
		});

		World.Tap(cam, Vector3.zero);
		Assert.NotNull(Object.FindObjectOfType<Fader>());
		// 1024×768 gives the MDPI variant, as hasAvailableAspects adds the suffix.
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Mainmenu_MDPI", 5f));
	}

	/// <summary>
	/// The ratios are 1.5 for 960×640 (LDPI), 1.33 for 1024×768 (MDPI), 1.78 for 1920×1080 and 2.0
	/// for 2000×1000, both HDPI as the nearest.
	/// </summary>
	[Theory]
	[InlineData(960, 640, "LDPI")]
	[InlineData(1024, 768, "MDPI")]
	[InlineData(1920, 1080, "HDPI")]
	[InlineData(2000, 1000, "HDPI")]
	public void The_aspect_suffix_is_the_nearest_aspect_of_the_screen(int pWidth, int pHeight, string pSuffix)
	{
		World.Fresh(pWidth, pHeight);
		BaseScene.LoadScene("Level", true);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Level_" + pSuffix, 5f));
	}
}

/*
 * Runs building-mode battles on stage 2 with a DeployStructure button placed in the UI. Tests
 * drive the placement, selection, levelling and removal of towers by touches at ground points
 * converted through the battle camera. Battle owns the static building flag and clears it in
 * finally. Screen and Touch turn a world x into one-frame touch phases, so each drag is a Began,
 * Moved, Ended sequence. Checks cover tower positions, the button's Deploying and Idle states, the
 * levelling panel's controls and per-level build times.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BuildingTests
{
	/// <summary>A building-mode battle (the constant switched on for pTest) with the structure button for towers of pTowerId.</summary>
	static void Battle(string pTowerId, Action<DeployStructure> pTest)
	{
		// finally clears the flag even when pTest fails.
		try
		{
			BattleScene.Open(2, pBuilding: true);
			DeployStructure button = World.Button<DeployStructure>(new Vector3(-4, -2.5f, 0), delegate(DeployStructure b)
			{
				b.towerId = pTowerId;
				GameObject graphic = new GameObject("Graphic");
				graphic.transform.parent = b.transform;
				graphic.AddComponent<tk2dSprite>();
			});
			pTest(button);
		}
		finally
		{
			Constant.isBuildingGame = false;
		}
	}

	/// <summary>Screen point of world x on the battle camera's ground line.</summary>
	static Vector2 Screen(float pX)
	{
		Vector3 p = BattleScene.mainCamera.WorldToScreenPoint(new Vector3(pX, 1.2f, 0));
		return new Vector2(p.x, p.y);
	}

	static void Touch(float pX, TouchPhase pPhase)
	{
		EngineLoop.Touch(Screen(pX), pPhase);
		// One frame per phase, so each phase is handled on its own.
		EngineLoop.Step(1);
	}

	[Fact]
	public void Towers_are_placed_in_turn_with_one_button_then_levelled_up_and_removed_from_their_panel()
	{
		Battle("Aquarium", delegate(DeployStructure button)
		{
			Tower spawned = null;
			// The handler keeps only the latest spawned tower, so it also catches the second
			// placement.
			TowerSpawner.onSpawnTower += delegate(Tower t) { spawned = t; };
			BattleScene.Tap(button);
			Assert.Equal(DeployStructure.eState.Deploying, button.state);

			// The drag starts at -1.5 and ends at -2. The tower lands at the last x, with y taken
			// from Tower.referencePosition rather than the touch's 1.2.
			Touch(-1.5f, TouchPhase.Began);
			Touch(-2f, TouchPhase.Moved);
			Touch(-2f, TouchPhase.Ended);
			EngineLoop.RunSeconds(0.3f);
			Assert.NotNull(spawned);
			Assert.Equal(new Vector3(-2f, Tower.referencePosition.y, 0), spawned.transform.position);
			Assert.Contains(spawned, TowerManager.playerTowers);
			Assert.Equal(DeployStructure.eState.Idle, button.state);
			Assert.True(BattleScene.panner.enabled);

			LevelingController panel = Object.FindObjectOfType<LevelingController>();
			Assert.True(panel.mProgressbar.gameObject.activeSelf);
			Assert.False(panel.mUpgradeSimple.gameObject.activeSelf);
			// During the build the panel shows a progress bar and an upgrade cost of 60; the
			// upgrade button appears after 5 s.
			Assert.Equal("60", panel.mUpgradeAmountSimple.text);
			EngineLoop.RunSeconds(5f);
			Assert.True(panel.mUpgradeSimple.gameObject.activeSelf);

			// The same button places a second tower.
			Tower first = spawned;
			BattleScene.Tap(button);
			Assert.Equal(DeployStructure.eState.Deploying, button.state);
			Touch(0f, TouchPhase.Began);
			Touch(0.5f, TouchPhase.Moved);
			Touch(0.5f, TouchPhase.Ended);
			EngineLoop.RunSeconds(0.3f);
			Assert.NotSame(first, spawned);
			Assert.Contains(spawned, TowerManager.playerTowers);
			Assert.Equal(DeployStructure.eState.Idle, button.state);
			EngineLoop.RunSeconds(5f);

			// The panel shows over the tapped tower, in the battle camera's view.
			Touch(-2f, TouchPhase.Began);
			Touch(-2f, TouchPhase.Ended);
			Assert.Equal(-2f, panel.transform.position.x, 1); // a rabbit's hit may be nudging the tower by 0.02
			World.Tap(BattleScene.mainCamera, panel.mUpgradeSimple.transform.position);
			Assert.Equal(Leveling.eState.Leveling, first.leveling.status);
			// No second level-up can start while one is running; after 5.1 s the tower is level 1
			// with 400 tower hitpoints.
			Assert.False(first.leveling.IsOk2Level());
			EngineLoop.RunSeconds(5.1f);
			Assert.Equal(1, first.leveling.level);
			Assert.Equal(400, first.leveling.currentData.towerHitpoints);
			Assert.True(panel.mUpgradeSimple.gameObject.activeSelf);

			World.Tap(BattleScene.mainCamera, panel.mDeleteTower.transform.position);
			Assert.DoesNotContain(first, TowerManager.playerTowers);
			// Unity's equality reports the destroyed tower as null.
			Assert.True(first == null);
			Assert.Contains(spawned, TowerManager.playerTowers);
		});
	}

	[Fact]
	public void A_tower_dragged_over_another_turns_red_and_dropped_there_is_cancelled()
	{
		Battle("Aquarium", delegate(DeployStructure button)
		{
			BattleScene.Tap(button);
			Touch(-2f, TouchPhase.Began);
			Touch(-2f, TouchPhase.Moved);
			// The dragged tower is found by its exact x of -2 before the drag continues.
			Tower dragged = Array.Find(Object.FindObjectsOfType<Tower>(), t => t.transform.position.x == -2f);
			Material own = dragged.renderer.sharedMaterial;
			float resource = BattleScene.player.mainResource.transform.position.x;
			Touch(resource, TouchPhase.Moved);
			// Over the main resource tower, the dragged tower's material changes; dropped there,
			// it is destroyed within two frames.
			Assert.NotEqual(own, dragged.renderer.sharedMaterial);
			Touch(resource, TouchPhase.Ended);
			EngineLoop.Step(2);

			Assert.True(dragged == null);
			Assert.Equal(DeployStructure.eState.Idle, button.state);
			Assert.True(BattleScene.panner.enabled);
		});
	}

	[Fact]
	public void Tapping_a_tower_shows_its_panel_and_tapping_the_ground_hides_it()
	{
		Battle("Aquarium", delegate(DeployStructure button)
		{
			float resource = BattleScene.player.mainResource.transform.position.x;
			Touch(resource, TouchPhase.Began);
			Touch(resource, TouchPhase.Ended);
			LevelingController panel = Object.FindObjectOfType<LevelingController>();
			Assert.Equal(resource, panel.transform.position.x);
			// The main resource tower shows level 0, and its panel offers deletion.
			Assert.Equal("0", panel.mLevel.text);
			Assert.True(panel.mDeleteTower.gameObject.activeSelf);

			Touch(-2f, TouchPhase.Began);
			Touch(-2f, TouchPhase.Ended);
			Assert.False(panel.gameObject.activeSelf);

			// Shown again for the same tower, the panel follows the upgrade started from it.
			Touch(resource, TouchPhase.Began);
			Touch(resource, TouchPhase.Ended);
			World.Tap(BattleScene.mainCamera, panel.mUpgradeSimple.transform.position);
			Assert.True(panel.mProgressbar.gameObject.activeSelf);
			Assert.False(panel.mUpgradeSimple.gameObject.activeSelf);
		});
	}

	[Fact]
	public void Each_level_takes_the_build_time_of_the_level_it_leaves_up_to_the_last_upgrade()
	{
		Battle("Aquarium", delegate(DeployStructure button)
		{
			Tower tower = Tower.SetupTower(BattleScene.player, new Vector3(-2, 0, 0), GameDatabase.active.GetTowerData("Aquarium")).GetComponent<Tower>();
			tower.Initialize(BattleScene.player, GameDatabase.active.GetTowerData("Aquarium"));
			Leveling leveling = tower.leveling;
			TowerData data = GameDatabase.active.GetTowerData("Aquarium");
			// Level 1 takes the build time and level 2 the first upgrade's time; the array's two
			// entries cover Aquarium data with up to two upgrades.
			float[] times = { data.buildTime, data.upgrades[0].upgradeTime };
			for (int level = 1; level <= data.upgrades.Length; level++)
			{
				Assert.True(leveling.IsOk2Level());
				leveling.LevelUp(1);
				// Each level is checked as not reached 0.2 s before its time and reached 0.1 s
				// after.
				EngineLoop.RunSeconds(times[level - 1] - 0.2f);
				Assert.Equal(level - 1, leveling.level);
				EngineLoop.RunSeconds(0.3f);
				Assert.Equal(level, leveling.level);
			}
			Assert.True(leveling.IsMax());
			Assert.False(leveling.IsOk2Level());
		});
	}
}

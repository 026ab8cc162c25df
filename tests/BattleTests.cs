/*
 * Drives whole battles through the BattleScene and EngineLoop helpers. Each test opens a stage,
 * optionally changing player or database data in the set-up callback. It then deploys units, steps
 * simulated time, and taps or drags on screen. Finally it checks the state of buttons, units,
 * wallets, the AI and the saved player data. Much of that state is static, so tests that switch
 * building mode on clear Constant.isBuildingGame again in a finally block. Timing checks use
 * RunUntil with a timeout or RunSeconds, so expected times are bounded windows rather than exact
 * frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J12 battle set-up, J13 deploying, J14 combat, J15 gatherers, J16 AI, J20 battle end.
public class BattleTests
{
	/// <summary>
	/// Passed to BattleScene.Open so that the energy count seen after opening is only the start
	/// value less the battle's cost, with no tick added.
	/// </summary>
	static void NoEnergyTick(PlayerData p)
	{
		// The last energy tick 10 s ago: none falls inside the test.
		PlayerPrefs.SetString("lstGen", DateTimeOffset.Now.AddSeconds(-10).ToString());
	}

	#region J12 set-up
	[Fact]
	public void Battle_setup_charges_energy_and_places_both_sides_then_starts()
	{
		BattleScene.Open(5, NoEnergyTick);

		// With no tick, the count goes from 20 to 17, so opening the battle costs 3 energy.
		Assert.Equal(20 - 3, EnergyManager.count);
		Assert.NotNull(GameObject.Find("Background(Clone)"));
		// The player's main tower stands at x 1; the AI tower positions in the stage-distance
		// theory are measured from this x.
		Assert.Equal(new Vector3(1, 1.1f, 0), BattleScene.player.towerMain.transform.position);
		Assert.Same(BattleScene.player.towerMain, TowerManager.playerMainTower);
		Assert.Same(BattleScene.ai.towerMain, TowerManager.opponentMainTower);
		Assert.Equal(1000f, BattleScene.ai.towerMain.hitpoints);
		Assert.Equal(AIPlayer.eAIState.Preparation, BattleScene.ai.aiState);
		Assert.True(BattleScene.hud.IsPlaying("IngameMenu_Entrance"));
		Assert.Equal("10S", BattleScene.deployButtons[0].mMesh.text);
		Assert.Equal("100/100", BattleScene.player.mWalletCapacityLbl.text);
		Assert.Equal("40$", BattleScene.walletButton.GetComponentInChildren<tk2dTextMesh>().text);
		// The camera panner needs a non-empty range to scroll between.
		Assert.True(BattleScene.panner.mMin < BattleScene.panner.mMax);
	}

	// Deploy buttons that need a tower: Radish waits for an Aquarium, built on the ground at pX.
	static void RadishNeedsAquarium(PlayerData p)
	{
		// Radish is the first of the veges.
		GameDatabase.active.charactersSets[0].characters[0].towerSpawner = "Aquarium";
	}

	/// <summary>
	/// Places an Aquarium with a touch that begins, moves and ends at the ground point for world x
	/// pX, one frame per phase. It then waits 5.5 s, longer than the 5 s after which the building
	/// tests see a new Aquarium's upgrade button.
	/// </summary>
	static void BuildAquarium(float pX)
	{
		Vector3 at = BattleScene.mainCamera.WorldToScreenPoint(new Vector3(pX, 1.2f, 0));
		TowerSpawner.BeginSpawn(GameDatabase.active.GetTowerData("Aquarium", false), null);
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended })
		{
			EngineLoop.Touch(new Vector2(at.x, at.y), phase);
			EngineLoop.Step(1);
		}
		EngineLoop.RunSeconds(5.5f);
	}

	[Fact]
	public void A_deploy_button_takes_its_tower_built_while_short_of_cash_and_one_rebuilt_after_removal()
	{
		// Open with pBuilding sets a static flag, so finally clears it even when an assertion
		// fails, keeping later tests out of building mode.
		try
		{
			BattleScene.Open(2, RadishNeedsAquarium, pBuilding: true);
			Button_DeployCharacter button = BattleScene.deployButtons[0];
			// With no Aquarium built yet, the button settles into NoTowerSpawner within 5 s.
			Assert.True(EngineLoop.RunUntil(() => button.state == Button_DeployCharacter.eState.NoTowerSpawner, 5f));
			// Cash spent, then a swipe to the other slot and back: the button waits for cash first.
			BattleScene.player.wallet.cash = 0;
			// A drag from y 500 to 300 swaps to the secondary slot and the reverse drag swaps
			// back, making the button re-evaluate its state; six frames after each drag let the
			// switch finish.
			EngineLoop.Drag(new Vector2(640, 500), new Vector2(640, 300), 3);
			EngineLoop.Step(6);
			EngineLoop.Drag(new Vector2(640, 300), new Vector2(640, 500), 3);
			EngineLoop.Step(6);
			Assert.Equal(Button_DeployCharacter.eState.NotEnoughCash, button.state);

			BuildAquarium(-2f);
			// Building takes 5.5 s of simulated time, during which cash accrues as well, so the
			// button ends Idle.
			Assert.Equal(Button_DeployCharacter.eState.Idle, button.state);
			// A rabbit's hit may be nudging the tower by 0.02.
			TowerManager.playerTowers.Find(t => Mathf.Abs(t.transform.position.x + 2f) < 0.1f).spawning.Unspawn();
			// Unspawning the only Aquarium sends the button straight back to NoTowerSpawner, with
			// no frame stepped.
			Assert.Equal(Button_DeployCharacter.eState.NoTowerSpawner, button.state);
			// An Aquarium at a different x satisfies the button just as well.
			BuildAquarium(0.5f);
			Assert.Equal(Button_DeployCharacter.eState.Idle, button.state);
		}
		finally
		{
			Constant.isBuildingGame = false;
		}
	}

	[Fact]
	public void A_destroyed_deploy_button_leaves_the_tower_spawn_event()
	{
		// RadishNeedsAquarium makes the first deploy button subscribe to
		// TowerSpawner.onSpawnTower.
		BattleScene.Open(5, RadishNeedsAquarium);
		Assert.NotNull(TowerSpawner.onSpawnTower);
		UnityEngine.Object.Destroy(BattleScene.deployButtons[0].gameObject);
		// Destroy takes effect at the end of the frame, so one step is needed before the event is
		// checked; null means no other handler remained subscribed.
		EngineLoop.Step();
		Assert.Null(TowerSpawner.onSpawnTower);
	}

	/// <summary>
	/// With the castle at x 1, distance 6 gives 1 - 6 = -5 and distance 4 gives -3. Distance 0
	/// falls back to 6, again -5, which the second assertion sees in the stage data.
	/// </summary>
	[Theory]
	[InlineData(6f, -5f)]
	[InlineData(4f, -3f)]
	[InlineData(0f, -5f)]
	public void The_AI_tower_stands_the_stage_distance_left_of_the_castle(float pDistance, float pX)
	{
		// Stage 5 is entry 4 of the stage list, as stageNum is one less than the stage number
		// opened.
		BattleScene.Open(5, delegate(PlayerData p) { GameDatabase.active.stageList[4].towerDistance = pDistance; });

		Assert.Equal(pX, BattleScene.ai.towerMain.transform.position.x, 4);
		Assert.Equal(1 - pX, TowerDefenseGameplay.stageData.towerDistance, 4);
	}
	#endregion

	#region J13 deploying
	[Fact]
	public void A_released_deploy_button_spends_cash_and_sends_its_unit_out_of_the_castle()
	{
		BattleScene.Open(5);
		Destructable unit = BattleScene.Deploy(0);

		// The one-unit window allows for cash that accrues while the deploy runs.
		Assert.InRange(BattleScene.player.wallet.cash, 90f, 91f);
		Assert.Equal(Button_DeployCharacter.eState.Refreshing, BattleScene.deployButtons[0].state);
		Assert.Equal("Radish(Clone)", unit.name);
		Assert.IsType<Thinking_Attacker>(unit.thinking);
		Assert.NotNull(unit.GetComponent<KnockBack>());
		Assert.Equal(new[] { 100f, 20f }, new[] { unit.hitpoints, unit.attacking.damage });
		// Within 2 s the unit must have moved more than 0.5 to the left, toward the AI side at
		// negative x.
		float x = unit.transform.position.x;
		EngineLoop.RunSeconds(2);
		Assert.True(unit.moving.enabled);
		Assert.True(unit.transform.position.x < x - 0.5f);
	}

	/// <summary>
	/// Levels 0 and 1 keep the Radish prefab while level 2 switches to RadishEvo. The attack
	/// upgrade level adds to damage, so level 1 with attack level 1 gives 27 against 20 at level 0.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 20f, 100f, "Radish(Clone)")]
	[InlineData(1, 1, 27f, 120f, "Radish(Clone)")]
	[InlineData(2, 0, 32f, 150f, "RadishEvo(Clone)")]
	public void A_unit_has_the_stats_of_its_level_plus_the_players_upgrades(int pLevel, int pAttackLevel, float pDamage, float pHitpoints, string pPrefab)
	{
		BattleScene.Open(5, delegate(PlayerData p)
		{
			p.characterInventory[0].level = pLevel;
			p.attackDmgLevel = pAttackLevel;
		});
		Destructable unit = BattleScene.Deploy(0);

		// The level label counts from 1, so level index 2 shows LVL3.
		Assert.Equal("LVL" + (pLevel + 1), BattleScene.deployButtons[0].mLevelMesh.text);
		Assert.Equal(pPrefab, unit.name);
		Assert.Equal(pDamage, unit.attacking.damage, 3);
		Assert.Equal(pHitpoints, unit.hitpoints);
	}

	[Fact]
	public void A_deploy_button_waits_for_cash()
	{
		BattleScene.Open(5);
		Button_DeployCharacter button = BattleScene.deployButtons[0];
		// Waiting for Idle first means the later NotEnoughCash comes from the cash drop alone; it
		// is read with no frame stepped after the drop.
		EngineLoop.RunUntil(() => button.state == Button_DeployCharacter.eState.Idle, 5f);
		BattleScene.player.wallet.cash = 5;

		Assert.Equal(Button_DeployCharacter.eState.NotEnoughCash, button.state);
		// A tap while short of cash deploys nothing.
		BattleScene.Tap(button);
		Assert.Equal(0, BattleScene.player.characterHandler["Radish"].activeCount);
		// Cash accrues over time, and the button returns to Idle within 2 s, once cash is at least
		// 10.
		Assert.True(EngineLoop.RunUntil(() => button.state == Button_DeployCharacter.eState.Idle, 2f));
		Assert.True(BattleScene.player.wallet.cash >= 10);
	}

	[Fact]
	public void A_deploy_button_refreshes_for_the_units_refresh_rate()
	{
		BattleScene.Open(5);
		Button_DeployCharacter button = BattleScene.deployButtons[0];
		BattleScene.Deploy(0);
		// The time is read after Deploy returns, and the refresh is expected to last 3 s to one
		// decimal.
		float deployed = Time.time;
		// Tapping while the button is Refreshing does not deploy a second Radish.
		BattleScene.Tap(button);

		Assert.Equal(1, BattleScene.player.characterHandler["Radish"].activeCount);
		Assert.True(EngineLoop.RunUntil(() => button.state == Button_DeployCharacter.eState.Idle, 5f));
		Assert.Equal(3f, Time.time - deployed, 1);
	}

	[Fact]
	public void A_deploy_button_stops_at_the_castles_deploy_limit()
	{
		BattleScene.Open(5);
		Button_DeployCharacter button = BattleScene.deployButtons[0];
		Destructable unit = BattleScene.Deploy(0);
		CharacterHandler handler = BattleScene.player.characterHandler["Radish"];
		Assert.Equal(10, handler.deployLimit);
		// Padding the active list with nine copies of the deployed unit fills it to the limit of
		// 10 without spawning any more units.
		handler.activeCharacters.AddRange(Enumerable.Repeat(unit, 9));
		// 3.1 s outlasts the 3 s refresh, so the state shown is the limit rather than Refreshing.
		EngineLoop.RunSeconds(3.1f);

		Assert.Equal(Button_DeployCharacter.eState.MaxLimit, button.state);
		BattleScene.Tap(button);
		Assert.Equal(10, handler.activeCount);
		// Dropping one entry takes the count to 9, and a single frame returns the button to Idle.
		handler.activeCharacters.RemoveAt(9);
		EngineLoop.Step();
		Assert.Equal(Button_DeployCharacter.eState.Idle, button.state);
	}

	[Fact]
	public void A_vertical_swipe_shows_the_secondary_slot()
	{
		BattleScene.Open(5, delegate(PlayerData p)
		{
			// The Mushroom gets deployButtonID 6 and shows on the first button after the swipe.
			// The second button has no character in the secondary slot, so it reports NoPlayerID.
			p.characterInventory = new[] { p.characterInventory[0], new CharacterItemData("Mushroom", 0) { deployButtonID = 6 } };
		});
		EngineLoop.Drag(new Vector2(640, 500), new Vector2(640, 300), 3);
		EngineLoop.Step(6);

		Assert.Equal(CharacterDeploySlot.eSlotType.Secondary, CharacterDeploySlot.slot);
		Assert.Equal("Mushroom", BattleScene.deployButtons[0].mCharacterID);
		Assert.Equal("25S", BattleScene.deployButtons[0].mMesh.text);
		Assert.Equal(Button_DeployCharacter.eState.NoPlayerID, BattleScene.deployButtons[1].state);
	}
	#endregion

	#region J14 combat
	[Fact]
	public void Units_meet_fight_with_each_attack_clip_and_a_kill_pays_its_points()
	{
		BattleScene.Open(5);
		Destructable radish = BattleScene.Deploy(0);
		// Rabbits start at 80 hitpoints, so the first AI unit below 80 is the one the Radish has
		// hit.
		Assert.True(EngineLoop.RunUntil(() => BattleScene.AIUnits().Any(u => u.hitpoints < 80), 20f));
		Destructable rabbit = BattleScene.AIUnits().First(u => u.hitpoints < 80);

		// One 20-damage Radish hit takes the rabbit from 80 to 60.
		Assert.Equal(60f, rabbit.hitpoints);
		Assert.True(radish.attacking.enabled);
		Assert.Same(rabbit, radish.attacking.target);
		Assert.True(EngineLoop.RunUntil(() => rabbit.hitpoints <= 0, 10f));
		// The extra second lets the kill's points reach the score animator's target: 50 for a
		// rabbit at accounting level 0.
		EngineLoop.RunSeconds(1);
		Assert.Equal(50, BattleScene.player.mScoreAnimator.targetValue);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
	}

	[Fact]
	public void Damage_lowers_hitpoints_and_the_last_hit_unspawns_the_unit_once_into_the_pool()
	{
		BattleScene.Open(5);
		Destructable unit = BattleScene.Deploy(0);
		List<float> attacked = new List<float>();
		int unspawned = 0;
		// onAttacked receives the hitpoints left after each hit, and onUnspawn is counted.
		unit.onAttacked += attacked.Add;
		unit.spawning.onUnspawn += delegate { unspawned++; };

		unit.OnAttacked(null, 30);
		Assert.NotNull(GameObject.Find("hit(Clone)"));
		unit.OnAttacked(null, 80);
		unit.OnAttacked(null, 10);
		// Tracing from 100: 30 leaves 70, then 80 leaves -10, which is reported unclamped while
		// the stored value stops at 0. The third hit on the dead unit raises no event and no
		// second unspawn.
		Assert.Equal(new[] { 70f, -10f }, attacked.ToArray());
		Assert.Equal(0f, unit.hitpoints);
		Assert.Equal(1, unspawned);
		Assert.Equal(0, BattleScene.player.characterHandler["Radish"].activeCount);

		// After 5.1 s the unspawned object is inactive, and the next deploy reuses that same
		// object from the pool with its hitpoints reset to 100.
		EngineLoop.RunSeconds(5.1f);
		Assert.False(unit.gameObject.activeSelf);
		Assert.Same(unit, BattleScene.Deploy(0));
		Assert.Equal(100f, unit.hitpoints);
	}

	/// <summary>
	/// The Radish starts at 100, so half is 50. A hit of 40 leaves 60 and does not knock; 51 leaves
	/// 49 and knocks. 40 then 11 knocks on the second hit, at 49. 51 then 10 knocks on the first
	/// hit, which has ended by the second, and the drop to 39 does not knock again.
	/// </summary>
	[Theory]
	[InlineData(new[] { 40f }, false)]
	[InlineData(new[] { 51f }, true)]
	[InlineData(new[] { 40f, 11f }, true)]
	[InlineData(new[] { 51f, 10f }, false)]
	public void A_hit_that_leaves_a_unit_below_half_knocks_it_back_once(float[] pHits, bool pKnocked)
	{
		BattleScene.Open(5);
		Destructable unit = BattleScene.Deploy(0);
		// The second before the first hit lets the unit leave the castle and start moving.
		EngineLoop.RunSeconds(1);
		foreach (float hit in pHits)
		{
			EngineLoop.RunSeconds(1);
			unit.OnAttacked(null, hit);
		}
		// The x is read right after the last hit, so a knock-back shows as a 0.23 move to the
		// right from there.
		float x = unit.moving.location.x;

		Assert.Equal(pKnocked, unit.knockback.enabled);
		// Thinking is off exactly while the knock-back runs, and it is back on once the knock-back
		// ends within 1 s.
		Assert.Equal(!pKnocked, unit.thinking.enabled);
		Assert.True(EngineLoop.RunUntil(() => !unit.knockback.enabled, 1f));
		if (pKnocked)
			Assert.Equal(x + 0.23f, unit.moving.location.x, 3);
		Assert.True(unit.thinking.enabled);
	}

	[Fact]
	public void A_multiple_attacker_hits_each_target_once_per_attack()
	{
		// The Mushroom is the only character, on button 1, so Deploy(0) sends a Mushroom.
		BattleScene.Open(5, delegate(PlayerData p)
		{
			p.characterInventory = new[] { new CharacterItemData("Mushroom", 0) { deployButtonID = 1 } };
		});
		Destructable mushroom = BattleScene.Deploy(0);
		Assert.True(EngineLoop.RunUntil(() => mushroom.attacking.attackList.Count > 0, 20f));
		EngineLoop.RunSeconds(0.9f);

		List<Destructable> targets = mushroom.attacking.attackList;
		// No target appears twice in the attack list, and every AI unit's loss from 80 is a whole
		// number of 30-point hits, so no target is hit twice for one attack.
		Assert.Equal(targets.Distinct().Count(), targets.Count);
		Assert.All(BattleScene.AIUnits(), u => Assert.Equal(0f, (80 - u.hitpoints) % 30));
	}

	/// <summary>
	/// Each accounting level adds 10 to the rabbit's 50 points: level 0 gives 50, level 1 gives 60
	/// and level 2 gives 70.
	/// </summary>
	[Theory]
	[InlineData(0, 50)]
	[InlineData(1, 60)]
	[InlineData(2, 70)]
	public void A_killed_enemy_pays_its_points_times_the_accounting_skill_as_score_and_cash(int pAccounting, int pPoints)
	{
		BattleScene.Open(5, delegate(PlayerData p) { p.accountingLevel = pAccounting; });
		Assert.True(EngineLoop.RunUntil(() => BattleScene.AIUnits().Count > 0, 5f));
		EngineLoop.Step();
		WalletController wallet = BattleScene.player.wallet;
		// Cash is zeroed so the gain can be compared with the points; the 5 extra allowed cover
		// cash that accrues during the 0.8 s wait.
		wallet.cash = 0;
		BattleScene.AIUnits()[0].OnAttacked(null, 1000);
		EngineLoop.RunSeconds(0.8f);

		Assert.Equal(pPoints, BattleScene.player.mScoreAnimator.targetValue);
		Assert.InRange(wallet.cash, pPoints, pPoints + 5);
	}
	#endregion

	#region J15 gatherers
	[Fact]
	public void A_gatherer_fetches_cash_from_the_aquarium_in_a_building_game()
	{
		try
		{
			// A potato made a gatherer: the shipped data has none, as only building games have the
			// aquarium gatherers go to.
			BattleScene.Open(5, delegate(PlayerData p)
			{
				// The gather range is set on the database entry before the battle loads, so the
				// deployed Potato's thinking is a Thinking_Gatherer.
				GameDatabase.active.charactersSets[0].characters[3].gatherRange = 0.3f;
				p.characterInventory = new[] { new CharacterItemData("Potato", 0) { deployButtonID = 1 } };
			}, pBuilding: true);
			WalletController wallet = BattleScene.player.wallet;
			// A capacity of 1000 keeps deliveries from being capped by a full wallet.
			wallet.capacity = 1000;
			List<int> cash = new List<int>();
			wallet.onChangedCash += cash.Add;
			Thinking_Gatherer gatherer = (Thinking_Gatherer)BattleScene.Deploy(0).thinking;

			Assert.Equal(2, BattleScene.player.towers.Count);
			// The gatherer is followed through Gathering, Carrying and back to MovingToResource;
			// the last cash change must then be a delivery of 10.
			Assert.True(EngineLoop.RunUntil(() => gatherer.state == Thinking_Gatherer.eState.Gathering, 5f));
			Assert.True(EngineLoop.RunUntil(() => gatherer.state == Thinking_Gatherer.eState.Carrying, 6f));
			Assert.True(EngineLoop.RunUntil(() => gatherer.state == Thinking_Gatherer.eState.MovingToResource, 5f));
			Assert.Equal(10, cash[cash.Count - 1] - cash[cash.Count - 2]);
		}
		finally
		{
			Constant.isBuildingGame = false;
		}
	}
	#endregion

	#region J16 AI
	[Fact]
	public void The_AI_sends_the_stages_preparation_units_toward_the_castle()
	{
		BattleScene.Open(5);
		// The first rabbit appears within 2 s, at the AI tower's x of -5.
		Assert.True(EngineLoop.RunUntil(() => BattleScene.AIUnits().Count > 0, 2f));
		Destructable rabbit = BattleScene.AIUnits()[0];

		Assert.Equal("Rabbit(Clone)", rabbit.name);
		Assert.Equal(-5f, rabbit.transform.position.x, 1);
		// A second rabbit follows within 8 s, by which time the first has walked right, past -4.5.
		// Five more seconds bring no third, so the preparation phase holds two.
		Assert.True(EngineLoop.RunUntil(() => BattleScene.AIUnits().Count == 2, 8f));
		Assert.True(rabbit.transform.position.x > -4.5f);
		EngineLoop.RunSeconds(5);
		Assert.Equal(2, BattleScene.AIUnits().Count);
	}

	/// <summary>
	/// The AI tower starts at 1000. 149 leaves 851, still above 85 %; 150 leaves 850 and moves to
	/// Early. A further 250 leaves 600, Mid, and another 250 leaves 350, Critical. A single 700
	/// leaves 300 but moves only one phase, to Early.
	/// </summary>
	[Theory]
	[InlineData(new[] { 149f }, AIPlayer.eAIState.Preparation)]
	[InlineData(new[] { 150f }, AIPlayer.eAIState.Early)]
	[InlineData(new[] { 150f, 250f }, AIPlayer.eAIState.Mid)]
	[InlineData(new[] { 150f, 250f, 250f }, AIPlayer.eAIState.Critical)]
	[InlineData(new[] { 700f }, AIPlayer.eAIState.Early)]
	public void The_AI_moves_a_phase_on_when_its_tower_falls_to_85_60_and_35_percent(float[] pHits, AIPlayer.eAIState pState)
	{
		BattleScene.Open(5);
		foreach (float hit in pHits)
			BattleScene.ai.towerMain.OnAttacked(null, hit);

		Assert.Equal(pState, BattleScene.ai.aiState);
	}

	[Fact]
	public void The_AI_spawns_no_more_than_a_units_spawn_limit_in_a_phase()
	{
		// Stage 4's AI (easy2) sends one mole at a time in its early phase, at most 3. Each mole is
		// killed 12 s after it comes out, when the next one is due.
		BattleScene.Open(4);
		// A very strong castle keeps the battle from ending during the 70 s loop.
		BattleScene.player.towerMain.hitpoints = 100000;
		// 150 of 1000 puts the AI in its Early phase.
		BattleScene.ai.towerMain.OnAttacked(null, 150);
		int killed = 0;
		float seen = -1;
		// 140 steps of 0.5 s give 70 s. seen holds when the current mole was first found, and it
		// is reset after each kill so the next mole is timed from its own appearance.
		for (int i = 0; i < 140; i++)
		{
			EngineLoop.RunSeconds(0.5f);
			Destructable mole = BattleScene.AIUnits().FirstOrDefault(u => u.name.StartsWith("Mole"));
			if (mole == null)
				continue;
			if (seen < 0)
				seen = Time.time;
			if (Time.time - seen >= 12)
			{
				mole.OnAttacked(null, 1000);
				killed++;
				seen = -1;
			}
		}

		// Three kills in 70 s with the phase unchanged show the AI stopping at its limit of 3
		// moles.
		Assert.Equal(AIPlayer.eAIState.Early, BattleScene.ai.aiState);
		Assert.Equal(3, killed);
	}
	#endregion

	#region J20 battle end
	[Fact]
	public void Destroying_the_AI_tower_wins_the_stage_saves_the_progress_and_shows_the_win_page()
	{
		// Stage 6 unlocks no character, so the win page comes at once.
		BattleScene.Open(6, delegate(PlayerData p) { p.lastUnlockedStage = 5; });
		// 40 hitpoints are two 20-damage Radish hits.
		BattleScene.ai.towerMain.hitpoints = 40;
		// Deploy is tapped whenever the button is Idle until someone loses, with 120 s of
		// simulated time as a cap so the loop ends even if the battle stalls.
		while (TowerDefenseGameplay.mLoser == null && Time.time < 120)
		{
			if (BattleScene.deployButtons[0].state == Button_DeployCharacter.eState.Idle)
				BattleScene.Tap(BattleScene.deployButtons[0]);
			EngineLoop.RunSeconds(0.5f);
		}

		Assert.Same(BattleScene.player, TowerDefenseGameplay.mWinner);
		Assert.True(BattleScene.hud.IsPlaying("IngameMenu_Exit"));
		Assert.NotNull(BattleScene.mainCamera.GetComponent<CamOnGameover>());
		PlayerData saved = PlayerData.Load(SystemInfo.deviceUniqueIdentifier);
		Assert.Equal(6, saved.lastUnlockedStage);
		// The saved experience is 500 plus the 150 XP reward shown on the win page below.
		Assert.Equal(500 + 150, saved.experience);
		// Progress for stage 6 is stored under the key "1.6".
		Assert.True(saved.GetProgress("1.6").stars > 0);
		Assert.True(CompleteDialog.showDialog);

		// A second call (the castle falling later) changes nothing.
		TowerDefenseGameplay.Gameover(BattleScene.ai, BattleScene.player);
		Assert.Same(BattleScene.player, TowerDefenseGameplay.mWinner);
		// Null shows the reversed call opened no lose page.
		Assert.Null(LevelEnderLose.mInstance);

		LevelEnderWinner win = UnityEngine.Object.FindObjectOfType<LevelEnderWinner>();
		// 2.1 s lets the win page fill its reward and score texts.
		EngineLoop.RunSeconds(2.1f);
		Assert.Equal("150XP", win.mRewardText.text);
		Assert.Equal(TowerDefenseGameplay.mLastScore.ToString(), win.mScoreText.text);
		// Tapping the page's Menu child returns to the main menu within 3 s.
		World.Tap(BattleScene.uiCamera, win.transform.Find("Menu").position);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Mainmenu", 3f));
	}

	/// <summary>
	/// A win on stage 1 from 0 unlocks 1, and so on. The last row wins stage 2 with 5 already
	/// unlocked and keeps 5, so a win never lowers the unlocked stage. The features unlocked depend
	/// only on the stage won, with stage 3 unlocking none.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 1, "store,rewards")]
	[InlineData(2, 1, 2, "fusion,lotto")]
	[InlineData(3, 2, 3, "")]
	[InlineData(5, 4, 5, "upgrades,fbConnect")]
	[InlineData(7, 6, 7, "dic")]
	[InlineData(2, 5, 5, "fusion,lotto")]
	public void A_win_unlocks_the_next_stage_from_the_last_one_and_the_features_of_its_stage(int pStage, int pLastUnlocked, int pNowUnlocked, string pFeatures)
	{
		BattleScene.Open(pStage, delegate(PlayerData p) { p.lastUnlockedStage = pLastUnlocked; });
		TowerDefenseGameplay.Gameover(BattleScene.player, BattleScene.ai);

		Assert.Equal(pNowUnlocked, PlayerData.defaultData.lastUnlockedStage);
		// Every key is checked both ways, so any feature not in the row must stay locked.
		foreach (string key in new[] { "store", "rewards", "fusion", "lotto", "upgrades", "fbConnect", "dic" })
			Assert.Equal(pFeatures.Split(',').Contains(key), GameUtility.IsFeatureUnlocked(key));
	}

	/// <summary>
	/// The first three rows have no stored best. A 100 s game gives 100 points and 3 stars, 150 s
	/// with 50 kill points gives 116 and 2 stars, and 200 s gives 50 and 2 stars. In the last row
	/// the stored 500 points and 1 star outrank the 100 that a 100 s game earns, so both are kept.
	/// </summary>
	[Theory]
	[InlineData(100f, 0, 0, 0, 100, 3)]
	[InlineData(150f, 50, 0, 0, 116, 2)]
	[InlineData(200f, 0, 0, 0, 50, 2)]
	[InlineData(100f, 0, 500, 1, 500, 1)]
	public void A_win_keeps_the_best_score_and_its_stars(float pGameTime, int pKillPoints, int pBest, int pBestStars, int pPoints, int pStars)
	{
		BattleScene.Open(5, delegate(PlayerData p)
		{
			p.SetProgress("1.5", new StageProgress { id = "1.5", points = pBest, stars = pBestStars });
		});
		// Backdating the private start time makes the game appear pGameTime seconds long.
		World.SetStatic(typeof(TowerDefenseGameplay), "mElapsed", Time.time - pGameTime);
		BattleScene.player.mScoreAnimator.StartCounter(0, pKillPoints);
		TowerDefenseGameplay.Gameover(BattleScene.player, BattleScene.ai);

		StageProgress progress = PlayerData.Load(SystemInfo.deviceUniqueIdentifier).GetProgress("1.5");
		// The one-point range allows for rounding down.
		Assert.InRange(progress.points, pPoints - 1, pPoints);
		Assert.Equal(pStars, progress.stars);
	}

	[Fact]
	public void Losing_the_castle_shows_the_lose_page_and_retry_continues_for_its_cash()
	{
		BattleScene.Open(5);
		Assert.True(EngineLoop.RunUntil(() => BattleScene.AIUnits().Count > 0, 5f));
		// 2000 damage destroys the castle in one hit.
		BattleScene.player.towerMain.OnAttacked(null, 2000);

		Assert.Same(BattleScene.ai, TowerDefenseGameplay.mWinner);
		// The AI component is disabled at game over.
		Assert.False(BattleScene.ai.enabled);
		Assert.NotNull(LevelEnderLose.mInstance);
		EngineLoop.RunSeconds(1.2f);
		Assert.True(LevelEnderLose.mInstance.animation.IsPlaying("LevelEnd_Lose"));

		// Clearing started makes the later assertion prove that the retry restarts the battle.
		BattleScene.started = false;
		World.Tap(BattleScene.uiCamera, LevelEnderLose.mInstance.transform.Find("Retry").position);
		// The retry takes 30 from the saved cash, leaving 20 of 50.
		Assert.Equal(50 - 30, PlayerData.Load(SystemInfo.deviceUniqueIdentifier).cash);
		Assert.Null(LevelEnderLose.mInstance);
		Assert.True(BattleScene.started);
		Assert.Equal(1000f, BattleScene.player.towerMain.hitpoints);
		Assert.True(BattleScene.panner.enabled);
		// Every AI unit left over is at 0 hitpoints after the continue.
		Assert.All(BattleScene.AIUnits(), u => Assert.Equal(0f, u.hitpoints));
	}

	[Fact]
	public void Retry_without_the_cash_offers_the_store_instead()
	{
		// 29 is one short of the retry cost of 30.
		BattleScene.Open(5, delegate(PlayerData p) { p.cash = 29; });
		BattleScene.player.towerMain.OnAttacked(null, 2000);
		EngineLoop.RunSeconds(1);
		World.Tap(BattleScene.uiCamera, LevelEnderLose.mInstance.transform.Find("Retry").position);

		// The FAILED dialog appears instead of a retry, the lose page stays and the cash is
		// untouched.
		Assert.Equal("FAILED", DialogBox.instance.mTitle.text);
		Assert.NotNull(LevelEnderLose.mInstance);
		Assert.Equal(29, PlayerData.defaultData.cash);
	}

	[Fact]
	public void Retry_charges_its_cash_and_reloads_the_stage()
	{
		BattleScene.Open(5);
		TowerDefenseGameplay.Retry();

		Assert.Equal(50 - 30, PlayerData.Load(SystemInfo.deviceUniqueIdentifier).cash);
		// The stage scene counts as loaded twice, once by Open and once by the retry.
		Assert.True(EngineLoop.RunUntil(() => EngineLoop.loadedLevels.Count(l => l == "TowerDefenseGameplay_HDPI") == 2, 3f));
		Assert.Equal(5, TowerDefenseGameplay.stageNum + 1);
	}

	[Fact]
	public void Losing_focus_during_play_pauses_the_battle_in_the_settings_menu_until_resumed()
	{
		BattleScene.Open(5);
		List<string> events = new List<string>();
		TowerDefenseGameplay.onPause += delegate { events.Add("pause"); };
		TowerDefenseGameplay.onResume += delegate { events.Add("resume"); };
		// Losing focus while playing pauses the game, so simulated time stands still over the next
		// second.
		EngineLoop.SendToAll("OnApplicationFocus", false);
		float time = Time.time;
		EngineLoop.RunSeconds(1);

		SettingsMenu menu = UnityEngine.Object.FindObjectOfType<SettingsMenu>();
		Assert.Same(menu, Page.currentPage);
		Assert.Equal(time, Time.time);
		World.Tap(BattleScene.uiCamera, menu.mResume.transform.position);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Page.currentPage);
		// Pause and resume fire once each, in that order.
		Assert.Equal(new[] { "pause", "resume" }, events.ToArray());
	}

	[Fact]
	public void Quitting_from_the_settings_menu_returns_to_the_main_menu()
	{
		BattleScene.Open(5);
		// Pausing the application opens the settings menu, whose Quit button is found by name
		// after one frame.
		EngineLoop.SendToAll("OnApplicationPause", true);
		EngineLoop.Step();
		World.Tap(BattleScene.uiCamera, GameObject.Find("Quit").transform.position);

		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Mainmenu", 3f));
		// Time scale is back at 1 on reaching the main menu.
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// The cases are a pause before the battle has started, a pause message with false after start,
	/// and a focus gain; none opens the menu or changes the time scale.
	/// </summary>
	[Theory]
	[InlineData(false, "OnApplicationPause", true)]
	[InlineData(true, "OnApplicationPause", false)]
	[InlineData(true, "OnApplicationFocus", true)]
	public void The_settings_menu_does_not_open_while_loading_or_on_returning(bool pStarted, string pMessage, bool pArg)
	{
		BattleScene.Open(5, pRunToStart: pStarted);
		EngineLoop.SendToAll(pMessage, pArg);

		Assert.Null(UnityEngine.Object.FindObjectOfType<SettingsMenu>());
		Assert.Equal(1f, Time.timeScale);
	}
	#endregion

	[Fact]
	public void A_search_without_a_comparer_finds_every_opponent_unit_and_tower()
	{
		BattleScene.Open(5);
		Assert.True(EngineLoop.RunUntil(() => BattleScene.AIUnits().Count > 0, 2f));
		Destructable rabbit = BattleScene.AIUnits()[0];

		// With false the rabbit comes first; with true the list is exactly the rabbit and then the
		// AI main tower.
		Assert.Same(rabbit, BattleScene.player.SearchVulnerable(false)[0]);
		Assert.Equal(new Destructable[] { rabbit, BattleScene.ai.towerMain }, BattleScene.player.SearchVulnerable(true));
	}

	[Fact]
	public void A_multiple_attacker_stops_attacking_when_all_its_targets_are_gone()
	{
		BattleScene.Open(5, delegate(PlayerData p)
		{
			p.characterInventory = new[] { new CharacterItemData("Mushroom", 0) { deployButtonID = 1 } };
		});
		Destructable mushroom = BattleScene.Deploy(0);
		Assert.True(EngineLoop.RunUntil(() => mushroom.attacking.attackList.Count > 0, 20f));
		// Its search stays off, so the swing runs to its end and the hit kills every target.
		mushroom.thinking.enabled = false;
		foreach (Destructable target in mushroom.attacking.attackList)
			target.hitpoints = 1;

		// Once the hit kills every target, the list empties within 3 s and attacking switches off.
		Assert.True(EngineLoop.RunUntil(() => mushroom.attacking.attackList.Count == 0, 3f));
		Assert.False(mushroom.attacking.enabled);
	}

	[Fact]
	public void Spawns_still_waiting_at_game_over_no_longer_count_after_a_continue()
	{
		// Stage 5's AI keeps 2 rabbits: the first comes at 1 s, the second waits 5 to 7 s.
		BattleScene.Open(5);
		Assert.True(EngineLoop.RunUntil(() => BattleScene.AIUnits().Count > 0, 2f));
		// Killing the first rabbit before the loss leaves the second still waiting to spawn when
		// the castle falls.
		BattleScene.AIUnits()[0].OnAttacked(null, 1000);
		BattleScene.player.towerMain.OnAttacked(null, 2000);
		// 13 s is well past the second rabbit's 5 to 7 s wait.
		EngineLoop.RunSeconds(13);
		World.Tap(BattleScene.uiCamera, LevelEnderLose.mInstance.transform.Find("Retry").position);
		// After the continue, two rabbits come within 8 s.
		Assert.True(EngineLoop.RunUntil(() => BattleScene.AIUnits().Count == 2, 8f));
		EngineLoop.RunSeconds(6.5f);
		// One rabbit is killed 6.5 s later. Within 1.5 s the count is back to 2, so the spawn
		// waiting at game over does not hold back the replacement.
		BattleScene.AIUnits()[0].OnAttacked(null, 1000);
		EngineLoop.RunSeconds(1.5f);

		Assert.Equal(2, BattleScene.AIUnits().Count);
	}
}

/*
 * Opens battle stages with the cannon enabled and checks three things: its sweep kills enemy units
 * near the player's tower, it recharges for about a minute while its button shows progress and
 * then blinks, and after a retry the new cannon leaves the old button's bar alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CannonTests
{
	static Destructable EnemyAt(float pX)
	{
		// Deploys an AI Mole and places it at x = pX. moving.location is a Vector3 struct, so it
		// is copied out, changed and assigned back.
		Destructable unit = BattleScene.ai.GetHandler("Mole").DeployCharacter();
		Vector3 p = unit.moving.location;
		p.x = pX;
		unit.moving.location = p;
		return unit;
	}

	[Fact]
	public void A_ready_cannon_sweeps_from_the_player_tower_and_kills_enemy_units_in_range()
	{
		BattleScene.Open(2, null, true, true);
		// Charging takes about a minute, hence the limit of 61 s.
		Assert.True(EngineLoop.RunUntil(() => Cannon.isReady, 61f));
		float start = Tower.referencePosition.x;
		// near stands 2 left of the tower, inside the sweep that ends 4 to the left. far, at 6.5,
		// lies beyond that end. The AI tower's hitpoints must come through unchanged.
		Destructable near = EnemyAt(start - 2f);
		Destructable far = EnemyAt(start - 6.5f);
		float towerHp = BattleScene.ai.towerMain.hitpoints;
		// the pointer marks the end of the sweep, 4 to the left of the player's tower
		Assert.Equal(start - 4f, GameObject.Find("Pointer(Clone)").transform.position.x, 3);

		BattleScene.Tap(BattleScene.cannonButton);
		Assert.False(Cannon.isReady);
		Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<CannonExplosion>() != null, 1f));
		EngineLoop.RunSeconds(2f);
		Assert.True(near.hitpoints <= 0);
		Assert.DoesNotContain(near, BattleScene.ai.GetHandler("Mole").activeCharacters);
		Assert.True(far.hitpoints > 0);
		Assert.Equal(towerHp, BattleScene.ai.towerMain.hitpoints);
		EngineLoop.RunSeconds(1.5f);
		Assert.Null(Object.FindObjectOfType<CannonExplosion>());
	}

	[Fact]
	public void The_cannon_ignores_taps_for_a_minute_then_is_ready_and_blinks()
	{
		BattleScene.Open(2, null, true, true);
		int ready = 0;
		Cannon.onReady += delegate { ready++; };
		Assert.True(EngineLoop.RunUntil(() => Cannon.isReady, 61f));
		BattleScene.Tap(BattleScene.cannonButton);
		EngineLoop.RunSeconds(4f);

		BattleScene.Tap(BattleScene.cannonButton);
		// The second tap comes 4 s into the recharge and must fire nothing. By this point about
		// 4.5 s of the 60 have passed, so the bar reads about 0.075, inside 0.06–0.1.
		EngineLoop.RunSeconds(0.5f);
		Assert.Null(Object.FindObjectOfType<CannonExplosion>());
		Assert.InRange(BattleScene.cannonButton.mProgressBar.Value, 0.06f, 0.1f);
		Assert.True(BattleScene.cannonButton.mProgressBar.gameObject.activeSelf);

		ready = 0;
		// Up to 56 s more brings the total past the 60 s recharge. onReady must have fired, and
		// the bar must be hidden.
		Assert.True(EngineLoop.RunUntil(() => Cannon.isReady, 56f));
		Assert.True(ready > 0);
		Assert.False(BattleScene.cannonButton.mProgressBar.gameObject.activeSelf);
		string sprite = BattleScene.cannonButton.spriteHandler.spriteName;
		EngineLoop.RunSeconds(0.5f);
		// The sprite name changes within half a second, which is the blink.
		Assert.NotEqual(sprite, BattleScene.cannonButton.spriteHandler.spriteName);
		// onReady is a static event, so its handler is removed here.
		Cannon.onReady = null;
	}

	[Fact]
	public void After_a_retry_the_new_cannon_no_longer_moves_the_old_button_bar()
	{
		BattleScene.Open(5, null, true, true);
		tk2dUIProgressBar oldBar = BattleScene.cannonButton.mProgressBar;
		TowerDefenseGameplay.Retry();
		// Retry reloads the level, and the wait ends once the battle level appears twice in the
		// loaded list.
		Assert.True(EngineLoop.RunUntil(() => EngineLoop.loadedLevels.Count(l => l == "TowerDefenseGameplay_HDPI") == 2, 3f));
		float shown = oldBar.Value;

		// the new scene's cannon, made as its button makes it
		Assert.False(Cannon.isReady);
		EngineLoop.RunSeconds(1f);
		// A second of the new cannon charging must leave the old bar's value exactly where it was.
		Assert.Equal(shown, oldBar.Value);
	}
}

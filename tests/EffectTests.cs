/*
 * Creates effects and small animation and layout components in a fresh World and advances them
 * with EngineLoop's clock. EffectFactory hands out and reuses pooled effects, so Fresh also clears
 * the factory; tests that don't use the pool call World.Fresh alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests
{
	static void Fresh()
	{
		World.Fresh();
		EffectFactory.Clear();
	}

	[Fact]
	public void A_hit_effect_plays_hides_itself_and_is_reused_from_the_pool()
	{
		Fresh();
		GameObject hit = EffectFactory.LoadEffect("hit");
		GameObject second = EffectFactory.LoadEffect("hit");
		// Two loads while the first is still active give two separate objects. The hit is still up
		// at 0.15 s and hidden by 0.3 s, after which the same object is handed out again and runs
		// its full time once more.
		Assert.NotSame(hit, second);
		EngineLoop.RunSeconds(0.15f);
		Assert.True(hit.activeSelf);
		Assert.True(hit.particleSystem.isPlaying);
		EngineLoop.RunSeconds(0.15f);
		Assert.False(hit.activeSelf);

		Assert.Same(hit, EffectFactory.LoadEffect("hit"));
		Assert.True(hit.activeSelf);
		EngineLoop.RunSeconds(0.15f);
		Assert.True(hit.activeSelf);
		EngineLoop.RunSeconds(0.15f);
		Assert.False(hit.activeSelf);
	}

	[Fact]
	public void An_explosion_returns_to_its_pool_when_its_clip_ends()
	{
		Fresh();
		GameObject explosion = EffectFactory.LoadEffect("Explosion");
		explosion.GetComponent<tk2dSpriteAnimator>().Play();
		// The explosion is still active at 0.7 s and back in the pool by 0.9 s, once its clip has
		// ended.
		EngineLoop.RunSeconds(0.7f);
		Assert.True(explosion.activeSelf);
		EngineLoop.RunSeconds(0.2f);
		Assert.False(explosion.activeSelf);
		Assert.Same(explosion, EffectFactory.LoadEffect("Explosion"));
	}

	[Fact]
	public void The_pool_keeps_eight_idle_effects_a_name_and_destroys_the_rest()
	{
		Fresh();
		GameObject[] hits = Enumerable.Range(0, 9).Select(i => EffectFactory.LoadEffect("hit")).ToArray();
		EngineLoop.RunSeconds(0.3f);
		// All nine hits hide together, and the pool keeps only eight, so hits[8] is destroyed, and
		// Unity's bool conversion reads a destroyed object as false.
		Assert.False(hits[8]);
		GameObject[] again = Enumerable.Range(0, 9).Select(i => EffectFactory.LoadEffect("hit")).ToArray();
		// The next nine loads return those eight in order, plus one new object.
		Assert.Equal(hits.Take(8), again.Take(8));
		Assert.DoesNotContain(again[8], hits);
	}

	[Fact]
	public void Speed_helpers_scale_clip_speeds_and_delay_a_play()
	{
		World.Fresh();
		AnimationSpeedChanger changer = World.Create<AnimationSpeedChanger>("Changer", delegate(AnimationSpeedChanger c)
		{
			c.gameObject.AddComponent<Animation>().clips = new[] { "Idle", "Walk" };
		});
		ChangeSpriteSpeed sprite = World.Create<ChangeSpriteSpeed>("Sprite", delegate(ChangeSpriteSpeed c)
		{
			c.mSpeedPercent = 1;
			c.mAnimationName = "Idle";
			c.gameObject.AddComponent<tk2dSpriteAnimator>();
		});
		PlayAnimation delayed = World.Create<PlayAnimation>("Delayed", delegate(PlayAnimation p)
		{
			p.mPlayAfter = 0.5f;
			Animation a = p.gameObject.AddComponent<Animation>();
			a.clips = new[] { "Jump" };
			a.playAutomatically = false;
		});
		EngineLoop.RunSeconds(0.35f);
		// Both of the changer's clips run at speed 1.25. The sprite is playing Idle at 0.35 s and
		// has stopped by 0.55 s, while the delayed component starts Jump only after its 0.5 s
		// mPlayAfter.
		Assert.Equal(new[] { 1.25f, 1.25f }, changer.animation.Cast<AnimationState>().Select(s => s.speed));
		Assert.True(sprite.GetComponent<tk2dSpriteAnimator>().IsPlaying("Idle"));
		Assert.False(delayed.animation.isPlaying);
		EngineLoop.RunSeconds(0.2f);
		Assert.False(sprite.GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.True(delayed.animation.IsPlaying("Jump"));
	}

	[Fact]
	public void Layout_helpers_place_and_size_for_the_screen()
	{
		World.Fresh(1280, 720);
		World.SetStatic(typeof(GameUtility), "mIsInitializeTest", false);
		World.UICamera();
		ScreenAlignment aligned = World.Create<ScreenAlignment>("Aligned", delegate(ScreenAlignment a)
		{
			a.transform.position = new Vector3(0, 2, 3);
			a.mScreenPercent = new Vector2(1, 0);
			a.mLockY = true;
		});
		tk2dSlicedSprite wide = World.Create<tk2dSlicedSprite>("Wide", s => s.gameObject.AddComponent<ScreenScaling>().mAspect2 = BaseScene.eAspectType.HDPI);
		tk2dSlicedSprite kept = World.Create<tk2dSlicedSprite>("Kept", s => s.gameObject.AddComponent<ScreenScaling>());
		ResizeOnHD resized = World.Create<ResizeOnHD>("Resized");
		EngineLoop.Step(2);

		// mScreenPercent (1, 0) puts the object at the right edge of the screen: half a
		// 10-unit-high view at 1280×720 is 5 × 1280 / 720 ≈ 8.89. y stays 2 because mLockY is set,
		// and z stays 3. ScreenAlignment then removes itself.
		Assert.Equal(new Vector3(5 * 1280 / 720f, 2, 3), aligned.transform.position);
		Assert.Null(aligned.GetComponent<ScreenAlignment>());
		Assert.Equal(1462.017f, wide.dimensions.x);
		// Without the HDPI aspect, the sliced sprite keeps its width of 50. ResizeOnHD scales its
		// object to 0.75.
		Assert.Equal(50f, kept.dimensions.x);
		Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), resized.transform.localScale);
	}

	[Fact]
	public void A_scroller_moves_at_its_rate_and_wraps_past_its_end()
	{
		World.Fresh();
		MoveAnimator cloud = World.Create<MoveAnimator>("Cloud", delegate(MoveAnimator m)
		{
			m.transform.position = new Vector3(0, 2, 1);
			m.mFrom = -1.05f;
			m.mTo = 1;
			m.mIncrementer = -2;
		});
		EngineLoop.RunSeconds(0.5f);
		// Moving at −2 units per second from 0 reaches −1 at 0.5 s. Of the next three frames of
		// 1/30 s, the first passes mFrom −1.05 and wraps to mTo 1, and the other two move 2/30
		// each, giving 1 − 4/30.
		Assert.Equal(-1f, cloud.transform.position.x, 3);
		EngineLoop.RunSeconds(0.1f);
		Assert.Equal(1 - 4 / 30f, cloud.transform.position.x, 3);
		Assert.Equal(2f, cloud.transform.position.y);
	}

	[Fact]
	public void A_counter_counts_its_text_to_the_target_in_two_seconds_then_stops()
	{
		World.Fresh();
		CountAnimator counter = World.Create<CountAnimator>("Counter", c => c.gameObject.AddComponent<tk2dTextMesh>());
		counter.StartCounter(0, 10);
		tk2dTextMesh text = counter.GetComponent<tk2dTextMesh>();
		EngineLoop.Step(31);
		// 31 frames of 1/30 s is about halfway through the two-second count, so the text reads 5
		// of 10. One second later it reads 10 and the counter has disabled itself.
		Assert.Equal("5", text.text);
		EngineLoop.RunSeconds(1);
		Assert.Equal("10", text.text);
		Assert.False(counter.enabled);
		Assert.Equal(10, counter.currentValue);
	}

	[Fact]
	public void The_splash_hops_on_its_schedule_and_fades_its_grid_until_stopped()
	{
		World.Fresh();
		UpdateTKColor grid = World.Create<UpdateTKColor>("Grid", g => g.gameObject.AddComponent<tk2dSprite>());
		grid.gameObject.SetActive(false);
		SflashPage splash = World.Create<SflashPage>("Splash", delegate(SflashPage s)
		{
			s.mColorUpdater = grid;
			s.mHop = Clip(s, "Hop");
			s.mCameraEffect = Clip(s, "Shake");
		});
		EngineLoop.RunSeconds(5.9f);
		// The hop has not played by 5.9 s and is playing by 6.1 s.
		Assert.False(splash.mHop.isPlaying);
		EngineLoop.RunSeconds(0.2f);
		Assert.True(splash.mHop.isPlaying);
		splash.Explode();
		Assert.True(splash.mCameraEffect.isPlaying);

		splash.StartGridFade();
		EngineLoop.RunSeconds(0.2f);
		tk2dSprite sprite = grid.GetComponent<tk2dSprite>();
		Assert.True(grid.gameObject.activeSelf);
		// Starting the fade shows the grid and moves its alpha into 0.4–0.9. After StopGridFade
		// the colour holds still.
		Assert.InRange(sprite.color.a, 0.4f, 0.9f);
		splash.StopGridFade();
		Color stopped = sprite.color;
		EngineLoop.RunSeconds(0.2f);
		Assert.Equal(stopped, sprite.color);
	}

	static Animation Clip(Component pOwner, string pName)
	{
		// Makes a child Animation with one clip, named like the object, that doesn't play on its
		// own, so only the splash starts it.
		return World.Create<Animation>(pName, delegate(Animation a)
		{
			a.clips = new[] { pName };
			a.playAutomatically = false;
		}, pOwner.transform);
	}
}

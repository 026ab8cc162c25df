/*
 * Each test sets up its own scene, through BattleScene.Open or World.Fresh, and drives it frame by
 * frame with EngineLoop to check how the cameras move. In battle, a drag pans the camera between
 * limits set by the two towers, the background texture follows, and the minimap dot tracks a
 * deployed unit. At gameover the camera slides to the losing tower. A minimap marker can be
 * destroyed before any marker list exists, a CameraPanner glides after a fling, and a MapPanner
 * starts over the active location with its limits pulled in. The map test clears the static
 * MapLocation.active when it ends.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
	[Fact]
	public void A_drag_pans_the_battle_within_the_towers_and_the_minimap_follows()
	{
		BattleScene.Open(2);
		Transform cam = BattleScene.mainCamera.transform;
		// halfScreen is the world distance from the camera's centre to the right edge of the
		// screen. Adding it to the AI tower's x, and subtracting it from the player tower's x,
		// gives the camera clamp: at min the view's left edge sits towerBorderLeft to the left of
		// the AI tower.
		float halfScreen = BattleScene.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - cam.position.x;
		float min = BattleScene.ai.towerMain.transform.position.x + halfScreen - Constant.towerBorderLeft;
		float max = BattleScene.player.towerMain.transform.position.x - halfScreen + Constant.towerBorderRight;

		// Dragging the finger 900 px to the right pushes the view left, past its limit, so after
		// the drag settles the camera must rest exactly at min. The reverse drag at 22 must leave
		// it at max.
		EngineLoop.Drag(new Vector2(200, 500), new Vector2(1100, 500), 60);
		EngineLoop.Step(70);
		Assert.Equal(min, cam.position.x, 3);
		// the background layer has moved by its share of the camera's travel
		Material far = GameObject.Find("Far").renderer.material;
		// The expected offset is built from min and the player tower's position, so the check
		// holds for any screen width.
		Assert.Equal(1 - (BattleScene.player.towerMain.transform.position.x + 1 - min) * 0.5f / 6f, far.mainTextureOffset.x, 3);
		EngineLoop.Drag(new Vector2(1100, 500), new Vector2(200, 500), 60);
		EngineLoop.Step(70);
		Assert.Equal(max, cam.position.x, 3);

		// Tapping the first deploy button spawns a Radish, and its MinimapRef dot is the marker
		// tracked below.
		BattleScene.Tap(BattleScene.deployButtons[0]);
		Destructable unit = BattleScene.player.GetHandler("Radish").activeCharacters[0];
		Transform dot = unit.GetComponent<MinimapRef>().displayTransform;
		Bounds bg = Object.FindObjectOfType<Minimap>().transform.Find("BG").renderer.bounds;
		// worldLeft and worldWidth are the battlefield span, towerDistance plus both borders. The
		// expected dot x maps the unit's x linearly from that span onto the BG bounds, so a unit
		// at worldLeft + worldWidth / 2 belongs at the centre of BG.
		float worldLeft = Tower.referencePosition.x - TowerDefenseGameplay.stageData.towerDistance - Constant.towerBorderLeft;
		float worldWidth = TowerDefenseGameplay.stageData.towerDistance + Constant.towerBorderLeft + Constant.towerBorderRight;
		float first = dot.position.x;
		for (int i = 0; i < 2; i++)
		{
			EngineLoop.RunSeconds(1f);
			// within the 0.1 s the dot may lag
			Assert.InRange(dot.position.x - (bg.min.x + (unit.transform.position.x - worldLeft) * bg.size.x / worldWidth), -0.05f, 0.05f);
		}
		// The dot must also have moved, so the check above can't pass with both the unit and the
		// dot standing still.
		Assert.NotEqual(first, dot.position.x);
	}

	[Fact]
	public void At_gameover_the_camera_slides_to_the_loser_tower_in_a_second()
	{
		BattleScene.Open(2);
		Transform cam = BattleScene.mainCamera.transform;
		float start = cam.position.x;
		float loser = BattleScene.player.towerMain.transform.position.x;
		// A hit of 100000 ends the game within a second, and the player's own tower is the loser
		// the camera heads for.
		BattleScene.player.towerMain.OnAttacked(null, 100000);
		Assert.True(BattleScene.RunUntilGameover(1f));

		EngineLoop.RunSeconds(0.5f);
		// Half a second in, the camera has covered between 30% and 70% of the way, so it eases
		// rather than jumps. After 1.1 s it sits on the tower, its CamOnGameover component is gone
		// and the panner is disabled.
		Assert.InRange((cam.position.x - start) / (loser - start), 0.3f, 0.7f);
		EngineLoop.RunSeconds(0.6f);
		Assert.Equal(loser, cam.position.x, 3);
		Assert.Null(cam.GetComponent<CamOnGameover>());
		Assert.False(BattleScene.panner.enabled);
	}

	[Fact]
	public void A_minimap_marker_destroyed_before_any_marker_was_added_goes_without_error()
	{
		World.Fresh();
		World.SetStatic(typeof(Minimap), "mapRef", null); // as in a new run: no marker list yet
		GameObject unit = new GameObject("Unit");
		unit.AddComponent<MinimapRef>();
		// The MinimapRef is destroyed while Minimap's static marker list is null. The frame has to
		// complete, and the comparison with null relies on Unity's equality treating destroyed
		// objects as null.
		Object.Destroy(unit);
		EngineLoop.Step(1);
		Assert.True(unit == null);
	}

	/// <summary>A camera panning between pMin and pMax; its drags are measured through the UI camera.</summary>
	static CameraPanner Panner(float pMin, float pMax)
	{
		World.UICamera();
		return World.Create<CameraPanner>("MainCamera", delegate(CameraPanner p)
		{
			p.gameObject.AddComponent<Camera>();
			p.mMin = pMin;
			p.mMax = pMax;
		});
	}

	[Theory]
	[InlineData(120, 10, 1.78f)] // slow: the view follows the finger only
	[InlineData(4, 10, 5.33f)]   // fling: it glides on and slows down
	[InlineData(4, 3, 3f)]       // it stops at the limit
	public void A_drag_moves_the_view_against_the_finger_and_a_fling_glides_up_to_the_limit(int pFrames, float pMax, float pEnd)
	{
		World.Fresh();
		CameraPanner panner = Panner(-pMax, pMax);
		// 128 px of a 720 px high UI view of 10 units
		EngineLoop.Drag(new Vector2(640, 360), new Vector2(512, 360), pFrames);
		EngineLoop.Step(120);
		// In the slow case the drag is 128 / 720 × 10 ≈ 1.78 units, and because the finger moves
		// left the view moves right to +1.78. A fling keeps gliding to 5.33, and with limits of ±3
		// the glide stops at 3.
		Assert.Equal(pEnd, panner.transform.position.x, 1);
	}

	[Fact]
	public void The_map_panner_starts_over_the_active_location_and_keeps_half_a_screen_inside_the_map()
	{
		World.Fresh();
		GameObject location = new GameObject("Location");
		location.SetActive(false);
		MapLocation.active = location.AddComponent<MapLocation>();
		location.transform.position = new Vector3(4, 0, 0);
		World.UICamera();
		MapPanner panner = World.Create<MapPanner>("MapCamera", delegate(MapPanner p)
		{
			p.mMin = 0;
			p.mMax = 30;
		});
		// half is half the width of a 10-unit-high view at 16:9, 5 × 16 / 9 ≈ 8.89. Centring on
		// the location at x = 4 would show space left of mMin = 0, so the panner starts at 8.89,
		// and mMax shrinks by the same amount to 30 − 8.89 ≈ 21.11.
		float half = 5f * 16 / 9;
		Assert.Equal(half, panner.transform.position.x, 3);
		Assert.Equal(30 - half, panner.mMax, 3);

		MapLocation.active.transform.position = new Vector3(12, 0, 0);
		panner = World.Create<MapPanner>("MapCamera2", delegate(MapPanner p) { p.mMax = 30; });
		// At x = 12 half a screen fits on both sides, so the second panner starts right over the
		// location.
		Assert.Equal(12f, panner.transform.position.x, 3);
		// MapLocation.active is static, so it is cleared to keep it out of later tests.
		MapLocation.active = null;
	}
}

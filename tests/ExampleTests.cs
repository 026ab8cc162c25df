/*
 * Exercises the analytics sample scripts and the tk2d demo controllers by building their objects
 * in code and running the engine loop. The ball test drops a moving ball onto a gravity-free
 * target above a floor and checks score, colours and game over; the paddle test drives the
 * horizontal axis and a follower; the demo test sends button messages and counts level loads. The
 * static score and game-over flags are reset by hand first, because as statics they would
 * otherwise keep values from an earlier run.
 */
using System;
using UnityEngine;
using Xunit;

public class ExampleTests
{
	/// <summary>A box of the analytics sample scene: T with its collider, renderer and, given pBody, a rigidbody.</summary>
	static T Block<T>(string pName, Vector3 pPos, Vector3 pSize, Action<Rigidbody> pBody = null) where T : MonoBehaviour
	{
		// The body callback runs only when pBody is given, after the rigidbody is added, so an
		// empty lambda still gets a body with default settings, as the ball does.
		return World.Create<T>(pName, delegate(T c)
		{
			c.transform.position = pPos;
			c.gameObject.AddComponent<BoxCollider>().size = pSize;
			c.gameObject.AddComponent<MeshRenderer>();
			if (pBody != null)
				pBody(c.gameObject.AddComponent<Rigidbody>());
		});
	}

	[Fact]
	public void The_ball_scores_on_the_target_and_ends_the_game_on_the_floor()
	{
		World.Fresh();
		GA_ExampleHighScore.score = 0;
		GA_ExampleHighScore.isGameOver = false;
		Block<GA_ExampleFloor>("Floor", new Vector3(0, -2, 0), new Vector3(10, 0.5f, 1));
		GA_ExampleWall wall = Block<GA_ExampleWall>("Wall", new Vector3(-4, 0, 0), new Vector3(0.5f, 10, 1));
		// The target's body has gravity off, so it does not fall, while the ball's default body
		// makes it drop from y 3 onto it.
		GA_ExampleTarget target = Block<GA_ExampleTarget>("Target", new Vector3(0, 1, 0), new Vector3(2, 0.5f, 1), b => b.useGravity = false);
		GA_ExampleBall ball = Block<GA_ExampleBall>("Ball", new Vector3(0, 3, 0), new Vector3(0.2f, 0.2f, 0.2f), b => {});
		ball.Speed = 3;

		// Within 0.7 s the ball must have hit the target once: 10 points, target green, and its
		// speed still 3 to three decimals.
		EngineLoop.RunSeconds(0.7f);
		Assert.Equal(10, GA_ExampleHighScore.score);
		Assert.Equal(Color.green, target.renderer.material.color);
		Assert.Equal(3f, ball.rigidbody.velocity.magnitude, 3);
		// RunUntil returns false if game over has not come within 2 s. One more step lets the
		// ball's removal take effect before Find looks for it.
		Assert.True(EngineLoop.RunUntil(() => GA_ExampleHighScore.isGameOver, 2f));
		EngineLoop.Step();
		Assert.Null(GameObject.Find("Ball"));
		Assert.Equal(10, GA_ExampleHighScore.score);
		Assert.Equal(Color.yellow, target.renderer.material.color);
		Assert.Equal(Color.gray, wall.renderer.material.color);
	}

	[Fact]
	public void The_paddle_reaches_the_axis_speed_in_clamped_steps_and_carries_its_follower()
	{
		World.Fresh();
		GA_ExampleController paddle = World.Create<GA_ExampleController>("Player", delegate(GA_ExampleController c)
		{
			c.Speed = 20;
			c.gameObject.AddComponent<Rigidbody>().useGravity = false;
		});
		GA_ExampleMoveWithPlayer follower = World.Create<GA_ExampleMoveWithPlayer>("Follower", f => f.Player = paddle.gameObject);
		// With the axis at 1 and Speed 20, the x velocity goes 10 then 20 over two steps: a change
		// of at most 10 per step until the axis speed is reached.
		EngineLoop.SetAxis("Horizontal", 1);
		EngineLoop.Step();
		Assert.Equal(10f, paddle.rigidbody.velocity.x);
		EngineLoop.Step();
		Assert.Equal(20f, paddle.rigidbody.velocity.x);
		Assert.True(paddle.transform.position.x > 0);
		// Exact equality after the same step means the follower uses the paddle's position from
		// that frame, not one frame behind.
		Assert.Equal(paddle.transform.position + new Vector3(0, 0.5f, 0), follower.transform.position);
	}

	[Fact]
	public void Demo_button_messages_spin_either_way_stop_and_reload_the_level()
	{
		World.Fresh();
		// Loading tk2dDemo first puts one entry in loadedLevels, so after Reload the expected list
		// holds it twice.
		Application.LoadLevel("tk2dDemo");
		EngineLoop.Step();
		tk2dDemoButtonController spinner = World.Create<tk2dDemoButtonController>("Spinner");
		tk2dDemoReloadController reload = World.Create<tk2dDemoReloadController>("Reload");

		// Direction is read from the sign of forward.x: a left spin turns forward toward +x within
		// 0.5 s, a right spin for 1 s takes it past to -x, and after StopSpinning the rotation
		// must not change at all.
		spinner.SendMessage("SpinLeft");
		EngineLoop.RunSeconds(0.5f);
		Assert.True(spinner.transform.forward.x > 0);
		spinner.SendMessage("SpinRight");
		EngineLoop.RunSeconds(1);
		Assert.True(spinner.transform.forward.x < 0);
		spinner.SendMessage("StopSpinning");
		Quaternion held = spinner.transform.rotation;
		EngineLoop.RunSeconds(0.5f);
		Assert.Equal(held, spinner.transform.rotation);

		reload.SendMessage("Reload");
		EngineLoop.Step();
		Assert.Equal(new[] { "tk2dDemo", "tk2dDemo" }, EngineLoop.loadedLevels);
	}
}

// Issue 15: the platformer levels (PlatformerLevel) played with host input (the "Horizontal" axis
// held, Jump, simulated time): run, ride, jump to the goal or the way on; trampoline, fall, whip,
// death. Then the rules those rest on.
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
	[Collection("engine")]
	public class PlatformerTests : RunTests
	{
		protected override void Start(int level)
		{
			run.Start(level.ToString());
			run.Do("wait 0.1");
		}

		static GameObject Bunny { get { return Find("Bunny"); } }

		/// <summary>
		/// A ride on the moving platform to the ground, then right held and a jump over the gap
		/// (x 4 to 6) when the bunny nears its edge; it lands on the far side.
		/// </summary>
		void RunAndJumpOverTheGap()
		{
			run.Do("wait 1.5", "axis Horizontal 1");
			Assert.True(run.Until(() => Bunny.transform.position.x > 3.2f, 5f));
			run.Do("press Jump", "wait 1.3");
		}

		// ---- The jobs ----

		[Fact]
		public void RunAndJumpToTheGoal()
		{
			Start(PlatformerLevel.GoalLevel);
			GameObject bunny = Bunny;
			Camera camera = Camera.main;
			float startX = bunny.transform.position.x;
			// Standing still, it rides the moving platform to the right and stays on it.
			run.Do("wait 1");
			Assert.Equal(startX + 1f, bunny.transform.position.x, 1);
			Assert.Equal(-0.1f, bunny.transform.position.y, 1);

			RunAndJumpOverTheGap();
			// Over the gap on the ground (x 6 to 20), standing on it, running right at the full speed.
			Assert.InRange(bunny.transform.position.x, 6.2f, 8f);
			Assert.Equal(-0.1f, bunny.transform.position.y, 1);
			Assert.True(bunny.GetComponent<BunnyControlScript>().m_Grounded);
			Assert.InRange(bunny.GetComponent<Rigidbody2D>().velocity.x, 3.2f, 3.31f);
			// The camera follows.
			Assert.Equal(bunny.transform.position.x + 0.5f, camera.transform.position.x, 1);

			// Running on over the edge and down into the pit, to the goal.
			Assert.True(run.Until(() => State.levelComplete, 12f));
			Assert.Equal(1, ObscuredPrefs.GetInt(PlatformerLevel.GoalLevel + "_complete", 0));
			Assert.Equal(1, ObscuredPrefs.GetInt(PlatformerLevel.GoalLevel + 1 + "_unlocked", 0));
			run.Do("wait 3");
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Win-J"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheWayOnLoadsTheNextScene()
		{
			Start(PlatformerLevel.WayOnLevel);
			RunAndJumpOverTheGap();
			Assert.True(run.Until(() => State == null || State.isPaused, 12f));
			run.Do("wait 3");
			Assert.Equal(PlatformerLevel.NextScene, SceneManager.GetActiveScene().name);
			Assert.Empty(Errors());
		}

		[Fact]
		public void TrampolineFallAndWhip()
		{
			Start(PlatformerLevel.GoalLevel);
			GameObject bunny = Bunny;
			GameObject whipPieces = Find("WhipPieces");
			Assert.Null(whipPieces);
			RunAndJumpOverTheGap();
			// The whip switch (x 2) opened the whip pieces for their time.
			Assert.True(run.Until(() => Find("WhipPieces") != null, 2f));
			Assert.Null(Find("WhipSwitch"));

			// The trampoline (x 9) throws the bunny up; it lands on the ground again.
			float top = -1f;
			run.Until(() => { top = Mathf.Max(top, bunny.transform.position.y); return bunny.transform.position.x > 19f; }, 5f);
			Assert.True(top > 2f, "top " + top);
			Assert.False(bunny.GetComponent<FallController>().isFIrstTime);

			// Over the edge (x 20): a fall of 12 units; on landing in the pit the camera waves (the
			// fall's effect follows the wave) and the stars play.
			Assert.True(run.Until(() => bunny.transform.position.y < -11f && !bunny.GetComponent<FallController>().isFalling, 5f));
			Assert.True(bunny.GetComponent<Animator>().GetBool("TriggerStars"));
			Assert.Contains(Engine.Log, line => line == "Triggering TriggerStars");
			Assert.Equal(-12.1f, bunny.transform.position.y, 1);
			Assert.Null(Find("WhipPieces"));
			Assert.Empty(Errors());
		}

		// ---- The rules ----

		[Fact]
		public void TheStickRampsTheSpeedStopsAndTurns()
		{
			Start(PlatformerLevel.GoalLevel);
			run.Do("wait 1.5");
			PlatformerBunnyMovement movement = Bunny.GetComponent<PlatformerBunnyMovement>();
			Assert.Equal(0f, movement.movingSpeed);
			// 0.1 a physics step, up to the inspector's speed (3.2) and at most 0.1 past it.
			run.Do("axis Horizontal 1", "wait 0.25");
			Assert.InRange(movement.movingSpeed, 1.3f, 1.7f);
			run.Do("wait 0.5");
			Assert.InRange(movement.movingSpeed, 3.2f, 3.31f);
			// Let go: it stops at once.
			run.Do("axis Horizontal 0", "wait 0.1");
			Assert.Equal(0f, movement.movingSpeed);
			Assert.Equal(0f, Bunny.GetComponent<Rigidbody2D>().velocity.x);
			// Left: it turns and runs left.
			run.Do("axis Horizontal -1", "wait 0.5");
			Assert.False(movement.isFacingRight);
			Assert.True(Bunny.GetComponent<Rigidbody2D>().velocity.x < -2f);
			Assert.Empty(Errors());
		}

		[Fact]
		public void ItJumpsOnlyFromTheGround()
		{
			Start(PlatformerLevel.GoalLevel);
			// Off the moving platform onto the ground first.
			run.Do("wait 1.5", "axis Horizontal 1", "wait 1.2", "axis Horizontal 0", "wait 0.2");
			Assert.True(Bunny.transform.position.x > -1.5f);
			run.Do("key UpArrow", "wait 0.2");
			float y = Bunny.transform.position.y;
			Assert.True(y > 0.5f, "y " + y);
			// In the air a second jump does nothing: it goes on rising less and falls back.
			run.Do("press Jump", "wait 1.5");
			Assert.Equal(-0.1f, Bunny.transform.position.y, 1);
			Assert.True(Bunny.GetComponent<BunnyControlScript>().m_Grounded);
			Assert.Empty(Errors());
		}

		[Fact]
		public void ADeathInAPlatformerOnlyLogs()
		{
			Start(PlatformerLevel.GoalLevel);
			GameObject bunny = Bunny;
			// No jump at the gap: the bunny falls into the trap in the pit.
			run.Do("wait 1.5", "axis Horizontal 1", "wait 4");
			Assert.Contains(Engine.Log, line => line == "I am in Platformer");
			Assert.Equal(0, State.lostBunnies);
			Assert.False(State.levelLost);
			Assert.NotNull(bunny.GetComponent<PlatformerBunnyMovement>());
			Assert.Empty(Errors());
		}
	}
}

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
	public class PlatformerTests : IDisposable
	{
		readonly HostRun run = new HostRun();

		public void Dispose()
		{
			run.Dispose();
		}

		void Start(int level)
		{
			run.Start(level.ToString());
			run.Do("wait 0.1");
		}

		static GameState State { get { return UnityEngine.Object.FindObjectOfType<GameState>(); } }

		static GameObject Find(string name)
		{
			return Engine.ActiveObjects().FirstOrDefault(go => go.name == name);
		}

		static GameObject Bunny { get { return Find("Bunny"); } }

		static string[] Errors()
		{
			return Engine.Log.Where(line => line.StartsWith("ERROR") || line.StartsWith("EXCEPTION")).ToArray();
		}

		/// <summary>Right held, a jump from the moving platform onto the ground.</summary>
		void RunAndJumpOntoTheGround()
		{
			run.Do("axis Horizontal 1", "wait 0.6", "press Jump", "wait 1.5");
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

			RunAndJumpOntoTheGround();
			// On the ground (x 0 to 12), standing on it, running right at the full speed.
			Assert.InRange(bunny.transform.position.x, 0.5f, 6f);
			Assert.Equal(-0.1f, bunny.transform.position.y, 1);
			Assert.True(bunny.GetComponent<BunnyControlScript>().m_Grounded);
			Assert.Equal(3.2f, bunny.GetComponent<Rigidbody2D>().velocity.x, 1);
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
			RunAndJumpOntoTheGround();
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
			RunAndJumpOntoTheGround();
			// The whip switch (x 3) opened the whip pieces for their time.
			Assert.True(run.Until(() => Find("WhipPieces") != null, 2f));
			Assert.Null(Find("WhipSwitch"));

			// The trampoline (x 8) throws the bunny up; it lands on the ground again.
			float top = -1f;
			run.Until(() => { top = Mathf.Max(top, bunny.transform.position.y); return bunny.transform.position.x > 11f; }, 5f);
			Assert.True(top > 2f, "top " + top);
			Assert.False(bunny.GetComponent<FallController>().isFIrstTime);

			// Over the edge (x 12): a fall of 12 units, the camera waves, the bunny lands in the pit.
			Camera camera = Camera.main;
			bool waved = false;
			float lastCameraY = camera.transform.position.y;
			run.Until(() =>
			{
				bool landed = bunny.transform.position.y < -11f && !bunny.GetComponent<FallController>().isFalling;
				return landed;
			}, 5f);
			Assert.True(bunny.GetComponent<Animator>().GetBool("TriggerStars"));
			Assert.Contains(Engine.Log, line => line == "Triggering TriggerStars");
			Assert.Equal(-12.1f, bunny.transform.position.y, 1);
			Assert.Null(Find("WhipPieces"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void ADeathInAPlatformerOnlyLogs()
		{
			Start(PlatformerLevel.GoalLevel);
			GameObject bunny = Bunny;
			// The fire trap put on the platform, in the bunny's way.
			Find("FireTrap").transform.position = new Vector3(-5f, 0f, 0f);
			run.Do("wait 0.5");
			Assert.Contains(Engine.Log, line => line == "I am in Platformer");
			Assert.Equal(0, State.lostBunnies);
			Assert.False(State.levelLost);
			Assert.NotNull(bunny.GetComponent<PlatformerBunnyMovement>());
			Assert.Empty(Errors());
		}
	}
}

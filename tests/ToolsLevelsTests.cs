// Issue 6: the player's tools and the hazards, each in its level (ToolsLevels) with walking bunnies,
// played with host input (taps, drags, simulated time); then the rules those rest on.
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
	[Collection("engine")]
	public class ToolsLevelsTests : RunTests
	{
		/// <summary>A fresh run started at that level, the intro played out (the hat is ready).</summary>
		protected override void Start(int level)
		{
			run.Start(level.ToString());
			run.Do("wait " + IntroTime);
		}

		static GameObject[] Bunnies()
		{
			return Engine.ActiveObjects().Where(go => go.name.StartsWith("Bunny") && go.GetComponent<SaveOnGoal>() != null).ToArray();
		}

		/// <summary>Frames until the first walking bunny is gone, tracking how far right it went.</summary>
		float WalkOneBunny(float seconds)
		{
			TapHat();
			GameObject bunny = Bunnies().Last();
			float maxX = bunny.transform.position.x;
			run.Until(() =>
			{
				if (bunny != null) maxX = Mathf.Max(maxX, bunny.transform.position.x);
				return bunny == null;
			}, seconds);
			return maxX;
		}

		// ---- The jobs ----

		[Fact]
		public void BuildAWallByTapping()
		{
			Start(ToolsLevels.Walls);
			run.Do("tap WallSpot");
			GameObject wall = Find("BuiltWall(Clone)");
			Assert.NotNull(wall);
			Assert.Equal(new Vector3(2f, 0.5f, 0f), wall.transform.position);
			Assert.Equal(1, State.spawnedWalls);
			Assert.Equal(1, ObscuredPrefs.GetInt("tutorial_complete_" + ToolsLevels.Walls, 0));
			// One wall at a time: a second tap builds nothing while it stands.
			run.Do("tap WallSpot");
			Assert.Equal(1, State.spawnedWalls);

			// A bunny turns at the new wall (x 2), not at the level's wall (x 4.5), and walks home.
			float maxX = WalkOneBunny(3.5f);
			Assert.InRange(maxX, 0.5f, 1.6f);
			Assert.Equal(1, State.savedBunnies);

			// The wall goes after its time; the spot builds again.
			run.Do("wait " + ToolsLevels.WallLife);
			Assert.Null(Find("BuiltWall(Clone)"));
			run.Do("tap WallSpot");
			Assert.NotNull(Find("BuiltWall(Clone)"));
			Assert.Equal(2, State.spawnedWalls);
			Assert.Empty(Errors());
		}

		[Fact]
		public void DragABlock()
		{
			Start(ToolsLevels.Drag);
			GameObject block = Find("DragBlock");
			// Dragged right by 6.5: it stops before the trap, and the bunnies turn at it.
			run.Do("drag DragBlock 6.5 0", "wait 0.1");
			Assert.Equal(1.5f, block.transform.position.x, 2);
			Assert.False(State.touchLocked);
			Assert.Equal(1, ObscuredPrefs.GetInt("tutorial_complete_" + ToolsLevels.Drag, 0));
			TapHat(3, 0.5f);
			run.Do("wait 6");
			Assert.Equal(3, State.savedBunnies);
			Assert.Equal(0, State.lostBunnies);
			Assert.True(State.levelComplete);

			// Further right it stops at the limit post (x 2.1, left edge 2.0): its right edge there.
			run.Do("drag DragBlock 3 0", "wait 0.1");
			Assert.Equal(2.0f - 0.25f, block.transform.position.x, 2);
			Assert.Empty(Errors());
		}

		[Fact]
		public void DropTheBananaForTheHedgehog()
		{
			Start(ToolsLevels.Lure);
			GameObject banana = Find("Banana");
			GameObject hedgehog = Find("Hedgehog");
			run.Do("tap Banana");
			Assert.Equal(1, ObscuredPrefs.GetInt("tutorial_complete_" + ToolsLevels.Lure, 0));
			run.Do("wait 2");
			// The banana fell onto the floor (top y -0.5) and lies there, upright.
			Assert.Equal(-0.25f, banana.transform.position.y, 1);
			Assert.True(banana.GetComponent<Animator>().GetBool("isOnGround"));
			Assert.Equal(0f, banana.transform.eulerAngles.z, 1);
			// The hedgehog saw it, went for it through its wall and the crate, and slipped on it.
			Assert.True(run.Until(() => !banana.activeSelf, 8f));
			Assert.Null(Find("Crate"));
			Assert.True(hedgehog.GetComponent<Animator>().GetBool("isSlipping"));
			Assert.Equal(Color.green, hedgehog.GetComponent<SpriteRenderer>().color);
			Assert.True(hedgehog.transform.position.x > 4.5f);

			// Out of the way: the bunnies walk past its pen to the goal.
			TapHat(3, 0.5f);
			run.Do("wait 6");
			Assert.True(hedgehog.transform.position.x > 4.5f);
			Assert.Equal(3, State.savedBunnies);
			Assert.True(State.levelComplete);
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheHedgehogKillsBunniesOnItsWay()
		{
			Start(ToolsLevels.Lure);
			WalkOneBunny(4f);
			Assert.Equal(1, State.lostBunnies);
			Assert.True(Achieved("HIT_HEDGEHOG"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void PutABlockOnTheSwitch()
		{
			Start(ToolsLevels.Switches);
			GameObject wire = Find("BarbedWire");
			Assert.True(wire.GetComponent<Collider2D>().enabled);
			// The MP block dragged onto the new switch: the wire and its limits are off while it stays.
			run.Do("drag MP 4 0", "wait 0.1");
			Assert.False(wire.GetComponent<Collider2D>().enabled);
			Assert.False(wire.GetComponentInChildren<Renderer>().enabled);
			Assert.False(Find("TrapLimits").GetComponent<Collider2D>().enabled);
			Assert.Equal(1, ObscuredPrefs.GetInt("tutorial_complete_" + ToolsLevels.Switches, 0));
			TapHat(3, 0.5f);
			run.Do("wait 6");
			Assert.Equal(3, State.savedBunnies);
			Assert.Equal(0, State.lostBunnies);

			// Off the switch: the wire is on again.
			run.Do("drag MP -4 0", "wait 0.1");
			Assert.True(wire.GetComponent<Collider2D>().enabled);
			Assert.True(wire.GetComponentInChildren<Renderer>().enabled);
			Assert.True(Find("TrapLimits").GetComponent<Collider2D>().enabled);
			Assert.Empty(Errors());
		}

		[Fact]
		public void BounceOnTheTrampolineAndFall()
		{
			Start(ToolsLevels.Trampoline);
			GameObject camera = Find("Main Camera");
			TapHat();
			GameObject bunny = Bunnies().Last();
			float top = 0f;
			bool waved = false;
			run.Until(() =>
			{
				if (bunny == null) return true;
				top = Mathf.Max(top, bunny.transform.position.y);
				waved |= camera.transform.position.y != 0f;
				return false;
			}, 8f);
			// Thrown up (over a unit) by the trampoline, landed, fell into the pit, the camera waved.
			Assert.True(top > 1f, "top " + top);
			Assert.True(waved);
			Assert.Equal(1, State.savedBunnies);
			Assert.Equal(0f, camera.transform.position.y, 3);
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheWireKillsOnlyInItsDangerAndTheTrainStillKills()
		{
			// The wire's cycle from the level's start: safe 4 s, warning 2 s, danger 2 s (live 6-8,
			// 14-16, 22-24 s). The train warns at 12-14 s and sweeps the way 14-18 s.
			Start(ToolsLevels.Wire);
			AudioSource trainSound = Find("TrainCrossing").GetComponent<AudioSource>();
			GameObject wire = Find("ElectricWire");
			SpriteRenderer wireSprite = wire.GetComponent<SpriteRenderer>();
			Color wireColor = wireSprite.color;

			// In the safe time a bunny crosses the wire there and back, and is saved.
			WalkOneBunny(4.5f);
			Assert.Equal(1, State.savedBunnies);
			Assert.Equal(0, State.lostBunnies);

			// In the warning the wire blinks, still off, and the train's sound fades in.
			UntilLevelTime(12.1f);
			Assert.NotEqual(wireColor, wireSprite.color);
			Assert.False(wire.GetComponent<Collider2D>().enabled);
			UntilLevelTime(13f);
			Assert.InRange(trainSound.volume, 0.3f, 0.7f);

			// A bunny reaching the wire in its danger is electrocuted; the blink has ended.
			UntilLevelTime(13.5f);
			WalkOneBunny(2f);
			Assert.Equal(1, State.lostBunnies);
			Assert.True(Achieved("ELECTROCUTED"));
			Assert.Equal(wireColor, wireSprite.color);

			// The train, crossing from 14 s, still kills.
			UntilLevelTime(15.5f);
			TapHat();
			run.Do("wait 0.2");
			Assert.Equal(new[] { "ElectricWire", "Train" }, Killers());

			// After the train two more bunnies cross the safe wire: the level is won.
			UntilLevelTime(18f);
			TapHat(2, 0.3f);
			run.Until(() => State.levelComplete, 6f);
			Assert.Equal(3, State.savedBunnies);
			Assert.Empty(Errors());
		}

		// ---- The rules ----

		[Theory]
		[InlineData(DirectionalWall.Direction.LEFT, true)]
		[InlineData(DirectionalWall.Direction.RIGHT, false)]
		[InlineData(DirectionalWall.Direction.BOTH, false)]
		public void AOneWayWallTurnsOnlyItsWay(DirectionalWall.Direction direction, bool walksThrough)
		{
			// The bunny walks right to the level's wall (x 4.5), then left through the one-way wall at x -2.
			Start(ToolsLevels.Walls);
			Find("DirectionalWall").GetComponent<DirectionalWall>().direction = direction;
			TapHat();
			GameObject bunny = Bunnies().Last();
			float minX = 0f;
			run.Until(() =>
			{
				if (bunny != null) minX = Mathf.Min(minX, bunny.transform.position.x);
				return false;
			}, 6f);
			Assert.Equal(walksThrough ? 1 : 0, State.savedBunnies);
			if (!walksThrough)
			{
				// Turned back to the right at the wall: it never got past x -2.
				Assert.InRange(minX, -2f, -1f);
				Assert.NotNull(bunny);
			}
			Assert.Empty(Errors());
		}

		[Fact]
		public void NoWallWhileTouchesAreLocked()
		{
			Start(ToolsLevels.Walls);
			State.touchLocked = true;
			run.Do("tap WallSpot");
			Assert.Null(Find("BuiltWall(Clone)"));
			Assert.Equal(0, State.spawnedWalls);
			State.touchLocked = false;
			run.Do("tap WallSpot");
			Assert.NotNull(Find("BuiltWall(Clone)"));
		}

		[Fact]
		public void AMouseDragLocksTouchesUntilReleased()
		{
			// Without multi-touch (a mouse), FingerTouch hands the drag to MouseToTouch, which locks.
			run.Start(ToolsLevels.Drag.ToString());
			Input.multiTouchEnabled = false;
			run.Do("wait " + IntroTime);
			GameObject block = Find("DragBlock");
			Vector3 start = block.transform.position;
			Engine.Pointer(start, true);
			Engine.Frame();
			Assert.True(State.touchLocked);
			Engine.Pointer(start + new Vector3(1f, 0f, 0f), true);
			Engine.Frame();
			Engine.Pointer(start + new Vector3(1f, 0f, 0f), false);
			run.Do("wait 0.1");
			Assert.False(State.touchLocked);
			Assert.Equal(start.x + 1f, block.transform.position.x, 2);
		}

		[Fact]
		public void ABunnyBetweenBlockAndPostShortensTheDrag()
		{
			Start(ToolsLevels.Drag);
			TapHat();
			run.Do("wait 0.1");
			GameObject bunny = Bunnies().Last();
			// With the bunny between the block and the right post (left edge x 2), the block stops a
			// bunny's width (0.8) and the margin (0.1) earlier: its right edge at 1.1.
			run.Do("drag DragBlock 6.5 0", "wait 0.1");
			Assert.NotNull(bunny);
			Assert.Equal(1.1f - 0.25f, Find("DragBlock").transform.position.x, 2);
		}

		[Fact]
		public void ATouchDropStopsTheSwing()
		{
			// On the phone (multi-touch on, as the stand-in starts) the banana drops through its
			// touch, not the mouse click; it stops swinging as it drops.
			Start(ToolsLevels.Lure);
			Assert.True(Input.multiTouchEnabled);
			GameObject banana = Find("Banana");
			run.Do("wait 1.3");
			Assert.True(Mathf.Abs(Tilt(banana.transform.eulerAngles.z)) > 3f);
			run.Do("tap Banana", "wait 3");
			Assert.True(banana.GetComponent<Animator>().GetBool("isOnGround") || !banana.activeSelf);
			float angle = banana.transform.eulerAngles.z;
			run.Do("wait 0.5");
			Assert.Equal(0f, Tilt(angle), 1);
			Assert.Equal(0f, Tilt(banana.transform.eulerAngles.z), 1);
		}

		[Fact]
		public void TheOldSwitchTurnsTheWireOffWhileTheBlockStays()
		{
			Start(ToolsLevels.Switches);
			GameObject wire = Find("BarbedWire");
			run.Do("drag MP 2 0", "wait 0.1");
			Assert.False(wire.GetComponent<Collider2D>().enabled);
			Assert.False(wire.GetComponentInChildren<Renderer>().enabled);
			run.Do("drag MP -2 0", "wait 0.1");
			Assert.True(wire.GetComponent<Collider2D>().enabled);
			Assert.True(wire.GetComponentInChildren<Renderer>().enabled);
			Assert.True(wire.GetComponent<Animation>().IsPlaying("anim__BarbedWirePop"));
			Assert.True(Find("Switch").GetComponent<Animation>().IsPlaying("anim_SwitchOff"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheOlderWireScriptElectrocutesToo()
		{
			// The wire is live from 14 s; the bunny reaches it after that.
			Start(ToolsLevels.OldWire);
			run.Do("wait 5.5");
			TapHat();
			run.Do("wait 1.2");
			Assert.Equal(1, State.lostBunnies);
			Assert.Equal(new[] { "ElectricWire" }, Killers());
			Assert.Empty(Errors());
		}

		static float Tilt(float z)
		{
			return z > 180f ? z - 360f : z;
		}

		void UntilLevelTime(float seconds)
		{
			run.Until(() => Time.timeSinceLevelLoad >= seconds, 30f);
		}

		static string[] Killers()
		{
			object killers = typeof(GameState).GetField("bunnyKillers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(State);
			return ((System.Collections.Generic.List<string>)killers).ToArray();
		}
	}
}

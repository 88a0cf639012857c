using System.Reflection;
using UnityEngine;

namespace GameHost
{
	/// <summary>
	/// The platformer levels (issue 15): the ordinary level (LevelScene.Build, for GameState, the UI and
	/// the win panel) with GameState.isPlatformer on and one bunny the player runs and jumps:
	/// - the bunny starts at x -6 on a moving platform (Carrrier, moving right 1 unit a second) that
	///   reaches the ground (x -3 to 4, top y -0.5) after 1.5 s; a 2-wide gap to jump, more ground
	///   (x 6 to 20);
	/// - on the ground: the whip switch at x 2 (WhipController on the bunny opens the whip pieces
	///   above for WhipTime seconds), a trampoline at x 9;
	/// - at x 20 the ground ends (LeapOfFaith), the pit floor lies 12.5 units lower (x 20 to 40), with
	///   the haystack (ACHaystack) at x 22 and, at x 28, the goal (ReachGoalScript, level 37) or the
	///   way on (NextEnvironmentTrigger to NextScene, level 38);
	/// - the camera follows the bunny (CameraFollow); the fire trap lies in the pit under the gap (x 5, y -3).
	/// </summary>
	public static class PlatformerLevel
	{
		public const int GoalLevel = 37, WayOnLevel = 38;
		public const string NextScene = "Scene_EnvTransition_01";
		public const float WhipTime = 3f;
		public const float GoalX = 28f;

		public static bool Has(int index)
		{
			return index == GoalLevel || index == WayOnLevel;
		}

		public static void Build(int index)
		{
			LevelScene.Build(index);
			int ground = LayerMask.NameToLayer("Ground");
			LayerMask groundMask = ToolsLevels.Mask(ground);

			ToolsLevels.Root("GameState").GetComponent<GameState>().isPlatformer = true;
			// The ordinary level's walls and goal hat are out of the way; its trap lies in the pit under the gap.
			ToolsLevels.Root("Wall", 4.5f).SetActive(false);
			ToolsLevels.Root("GoalHat").transform.position = new Vector3(-40f, 0f, 0f);
			GameObject trap = ToolsLevels.Root("FireTrap");
			trap.transform.position = new Vector3(5f, -3f, 0f);
			trap.GetComponent<BoxCollider2D>().size = new Vector2(2f, 1f);
			GameObject floor = ToolsLevels.Root("Floor");
			floor.transform.position = new Vector3(0.5f, -1f, 0f);
			floor.GetComponent<BoxCollider2D>().size = new Vector2(7f, 1f);
			GameObject floor2 = GameHost.Build.Obj("Floor2", 13f, -1f);
			floor2.layer = ground;
			GameHost.Build.Box(floor2, 14f, 1f, false);

			GameObject platform = GameHost.Build.Obj("MovingPlatform", -6f, -1f);
			platform.layer = ground;
			GameHost.Build.Box(platform, 3f, 1f, false);
			platform.AddComponent<Carrrier>();
			MoveInOneDirection move = platform.AddComponent<MoveInOneDirection>();
			move.speed = 1f;
			move.xAxis = true;

			GameObject pit = GameHost.Build.Obj("PitFloor", 30f, -13f);
			pit.layer = ground;
			GameHost.Build.Box(pit, 20f, 1f, false);

			Camera camera = Camera.main;
			CameraFollow follow = camera.gameObject.AddComponent<CameraFollow>();
			follow.canUpdate = true;
			follow.yOffset = 1f;
			follow.dampTime = 3f;
			follow.dampMax = 10f;

			GameObject bunny = Bunny(groundMask, follow);
			follow.Player = bunny.transform;
			camera.transform.position = new Vector3(bunny.transform.position.x + follow.xOffset, 0f, -10f);

			GameObject whipPieces = GameHost.Build.Obj("WhipPieces", 3f, 3f);
			whipPieces.layer = ground;
			GameHost.Build.Box(whipPieces, 3f, 0.3f, false);
			WhipController whip = bunny.AddComponent<WhipController>();
			whip.whipPieces = new[] { whipPieces };
			whip.whipTime = WhipTime;
			GameObject whipSwitch = GameHost.Build.Obj("WhipSwitch", 2f, 0f);
			whipSwitch.tag = "Whip";
			GameHost.Build.Box(whipSwitch, 0.5f, 1f, true);

			GameObject trampoline = GameHost.Build.Obj("Trampoline", 9f, -0.4f);
			GameHost.Build.Box(trampoline, 0.8f, 0.2f, true);
			trampoline.AddComponent<AudioSource>();
			GameHost.Build.Obj("BouncyBall", 0f, 0f, trampoline.transform).AddComponent<Animator>();
			Trampoline bounce = trampoline.AddComponent<Trampoline>();
			bounce.jumpPower = 8f;
			bounce.aud_JumpTrampoline = new AudioClip("JumpTrampoline", 0.3f);

			GameObject leap = GameHost.Build.Obj("LeapOfFaith", 20.5f, -2f);
			GameHost.Build.Box(leap, 1f, 3f, true);
			leap.AddComponent<AudioSource>().clip = new AudioClip("LeapOfFaith", 1f);
			leap.AddComponent<LeapOfFaith>();

			GameObject hay = GameHost.Build.Obj("Haystack", 22f, -12f);
			GameHost.Build.Box(hay, 2f, 1f, true);
			hay.AddComponent<AudioSource>().clip = new AudioClip("Haystack", 0.5f);
			hay.AddComponent<ACHaystack>();

			GameObject end = GameHost.Build.Obj(index == GoalLevel ? "Goal" : "WayOn", GoalX, -12f);
			GameHost.Build.Box(end, 1f, 2f, true);
			if (index == GoalLevel)
			{
				end.AddComponent<ReachGoalScript>().disableListAtLevelEnd = new[] { whipSwitch };
			}
			else
			{
				NextEnvironmentTrigger next = end.AddComponent<NextEnvironmentTrigger>();
				next.nextEnvLevelName = NextScene;
				next.likeFollowPanel = GameHost.Build.Hidden(GameHost.Build.Obj("LikeFollowPanel", ToolsLevels.Root("Canvas_InGame")));
			}
		}

		/// <summary>The player's bunny, standing on the moving platform.</summary>
		static GameObject Bunny(LayerMask groundMask, CameraFollow follow)
		{
			GameObject bunny = GameHost.Build.Obj("Bunny", -6f, -0.1f);
			bunny.tag = "Player";
			bunny.layer = LayerMask.NameToLayer("Bunny");
			Rigidbody2D body = bunny.AddComponent<Rigidbody2D>();
			body.gravityScale = 1f;
			PlatformerBunnyMovement movement = LevelScene.Walker(bunny, groundMask);
			Animator animator = bunny.GetComponent<Animator>();

			GameHost.Build.Obj("GroundCheck", 0f, -0.4f, bunny.transform);
			BunnyControlScript control = bunny.AddComponent<BunnyControlScript>();
			control.bunnyMovementScript = movement;
			control.jumpSpeed = 6f;
			control.maxAnimSpeed = 1.5f;
			// A serialized private field: the inspector's ground mask.
			typeof(BunnyControlScript).GetField("m_WhatIsGround", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(control, groundMask);

			FallController fall = bunny.AddComponent<FallController>();
			fall.targetAnimator = animator;
			fall.trigger = "TriggerStars";
			fall._followCamera = follow;
			bunny.AddComponent<HopBunny>();

			LevelScene.TrapDeath(bunny);
			bunny.AddComponent<RegisterBunnyDeath>();
			return bunny;
		}
	}
}

using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
	/// <summary>
	/// The levels of the player's tools and the hazards (issue 6): each is the ordinary level
	/// (LevelScene.Build: hat at x 0, walls at x 4.5 and -7.5, goal hat at x -3.5, floor top at
	/// y -0.5, bunnies walking at y 0) with the parts of one job added or moved.
	/// - 29 Walls (walk reaches the goal): a wall spot at x 2 (ClickSpawner) builds a wall that stands
	///   WallLife seconds; a one-way wall (DirectionalWall LEFT) at x -2 lets bunnies walk left through.
	/// - 30 Drag (walk reaches the fire trap at x 2.5): a block at x -5 dragged right (FingerTouch /
	///   MouseToTouch, Draggable) between two limit posts (x -6.9 and 2.1) turns the bunnies before
	///   the trap.
	/// - 31 Lure (walk reaches the goal): a hedgehog (a Trap) patrols the bunnies' way between its pen
	///   wall (x 0.9, a layer only animals sense) and the wall at x 4.5; the banana swinging above
	///   x 8 drops on a tap, the hedgehog's banana sensor pulls it right through the wall and the
	///   crate (x 5.5), it slips and rests on the banana, and stays on the right (x 4.5..10.5).
	/// - 32 Switches (walk reaches the barbed wire at x 2.5): the "MP" block at x -9.5 dragged onto
	///   the NewSwitch pad (x -5.5) or the Switch pad (x -7.5, behind the left wall) turns the
	///   wire (and its "TrapLimits") off while it stays.
	/// - 33 Trampoline (walk reaches the goal, with gravity): a tilted trampoline at x 2 throws the
	///   bunnies right (disrupting their walk), they land on the floor that ends at x 6, fall 12 units
	///   into the pit, the camera waves, and they walk into the goal hat at x 10 down there.
	/// - 34 Wire and 36 OldWire (walk reaches the wire at x 2.5): the electric wire (a Trap, or the
	///   ElectricWire script at 36) under its own ElectricWireController (safe 4 s, warning 2 s with
	///   a red blink, danger 2 s, from the level's start) kills only in its danger; the train crossing
	///   (safe 12 s, warning 2 s, danger 2 s) fades the train's sound in on the warning and runs the
	///   10-wide train (a Trap) from x -9.5 to 10.5 in 4 s from each danger (14-18 s, 30-34 s).
	/// </summary>
	public static class ToolsLevels
	{
		public const int Walls = 29, Drag = 30, Lure = 31, Switches = 32, Trampoline = 33, Wire = 34, OldWire = 36;
		public const float WallLife = 4f;
		public const float SafeTime = 4f, WarningTime = 2f, DangerTime = 2f;
		public const float TrainSafeTime = 12f;

		public static bool Has(int index)
		{
			return (index >= Walls && index <= Wire) || index == OldWire;
		}

		public static void Build(int index)
		{
			LevelScene.Build(index);
			switch (index)
			{
				case Walls: WallsLevel(); break;
				case Drag: DragLevel(); break;
				case Lure: LureLevel(); break;
				case Switches: SwitchLevel(); break;
				case Trampoline: TrampolineLevel(); break;
				case Wire: WireLevel(false); break;
				case OldWire: WireLevel(true); break;
			}
		}

		// ---- 29: build walls, one-way wall ----

		static void WallsLevel()
		{
			int ground = LayerMask.NameToLayer("Ground");
			GameObject wall = new GameObject("BuiltWall");
			wall.layer = ground;
			Box(wall, 0.5f, 3f, false);
			wall.AddComponent<SubtractWallOnDestroy>();
			wall.AddComponent<TemporaryObject>().timeToLive = WallLife;
			wall.AddComponent<DieBehaviour>();
			Engine.Prefab(wall);

			GameObject spot = Obj("WallSpot", 2f, 0.5f);
			Box(spot, 1f, 3f, true);
			ClickSpawner spawner = spot.AddComponent<ClickSpawner>();
			spawner.wallTemplate = wall.transform;
			spawner.maxWalls = 1;
			Root("GameState").AddComponent<TutorialCompleteOnWallSpawn>();

			GameObject oneWay = Obj("DirectionalWall", -2f, 0.5f);
			oneWay.tag = "DirectionalWall";
			oneWay.layer = ground;
			Box(oneWay, 0.3f, 3f, true);
			oneWay.AddComponent<DirectionalWall>().direction = DirectionalWall.Direction.LEFT;
		}

		// ---- 30: drag a block ----

		static void DragLevel()
		{
			int limits = LayerMask.NameToLayer("DragLimits");
			Post("DragLimitLeft", -6.9f, limits);
			Post("DragLimitRight", 2.1f, limits);
			GameObject block = DragBlock("DragBlock", -5f, LayerMask.NameToLayer("Ground"), Mask(limits));
			block.AddComponent<TutorialCompleteOnEndDrag>();
		}

		/// <summary>A block dragged along x between the obstacles of obstacleMask (bunnies shorten the way).</summary>
		static GameObject DragBlock(string name, float x, int layer, LayerMask obstacleMask)
		{
			GameObject block = Obj(name, x, 0.5f);
			block.layer = layer;
			Box(block, 0.5f, 3f, false);
			Rigidbody2D body = block.AddComponent<Rigidbody2D>();
			body.isKinematic = true;
			body.gravityScale = 0f;
			block.AddComponent<SpriteRenderer>();
			Draggable drag = block.AddComponent<Draggable>();
			drag.movementDirection = Draggable.MovementDirection.HORIZONTAL;
			drag.obstacleLayerMask = obstacleMask;
			drag.playerLayerMask = Mask(LayerMask.NameToLayer("Bunny"));
			block.AddComponent<FingerTouch>();
			return block;
		}

		// ---- 31: banana lure and hedgehog ----

		static void LureLevel()
		{
			int ground = LayerMask.NameToLayer("Ground");
			int animalWalls = LayerMask.NameToLayer("AnimalWalls");
			int lureLayer = LayerMask.NameToLayer("Lure");
			Root("Floor").tag = "Ground";
			Post("PenWall", 0.9f, animalWalls);
			GameObject rightWall = Post("RightWall", 10.5f, ground);
			rightWall.tag = "Ground";
			// The fire trap behind the wall is not part of this level; the hedgehog lured by the
			// banana walks through the wall, which only turns walkers by their rays.
			Root("FireTrap").SetActive(false);
			Root("Wall", 4.5f).GetComponent<Collider2D>().isTrigger = true;

			GameObject hedgehog = Obj("Hedgehog", 3f, 0f);
			hedgehog.tag = "MovingAnimal";
			Box(hedgehog, 0.8f, 0.8f, false);
			hedgehog.AddComponent<Rigidbody2D>().gravityScale = 0f;
			Animator animator = hedgehog.AddComponent<Animator>();
			hedgehog.AddComponent<AudioSource>();
			SpriteRenderer body = hedgehog.AddComponent<SpriteRenderer>();
			LayerMask walls = Mask(ground, animalWalls);
			PlatformerBunnyMovement walk = hedgehog.AddComponent<PlatformerBunnyMovement>();
			walk.movingSpeed = 3.2f;
			walk.minTimeBetweenTurns = 0.5f;
			walk.isFacingRight = true;
			walk.hitWall = new AudioClip("HedgehogHitWall", 0.3f);
			walk.rightSensor = SensorChild(hedgehog, "RightSensor", new Vector2(0.3f, 0f), new Vector2(0.5f, 0f), walls);
			walk.leftSensor = SensorChild(hedgehog, "LeftSensor", new Vector2(-0.3f, 0f), new Vector2(-0.5f, 0f), walls);
			walk.groundSensor = SensorChild(hedgehog, "GroundSensor", new Vector2(0f, -0.3f), new Vector2(0f, -0.5f), Mask(ground));
			Trap trap = hedgehog.AddComponent<Trap>();
			trap.isHedgehog = true;
			trap.capturedBunny = new AudioClip("HedgehogHit", 0.5f);
			hedgehog.AddComponent<HedgehogBananaDetect>().myHedgehogBananaSound = new AudioClip("HedgehogBanana", 0.5f);
			LureAnimationController slipping = hedgehog.AddComponent<LureAnimationController>();
			slipping.animator = animator;
			slipping.hedgehogSlipping = new AudioClip("HedgehogSlipping", 0.5f);
			ColorOnRest color = hedgehog.AddComponent<ColorOnRest>();
			color.otherSpriteRenderer = Obj("HedgehogSpikes", 0f, 0f, hedgehog.transform).AddComponent<SpriteRenderer>();
			body.color = color.normalColor;
			color.otherSpriteRenderer.color = color.normalColor;
			// The banana sensor looks right along the floor, for the lure only.
			Sensor bananaSensor = SensorChild(hedgehog, "BananaSensor", new Vector2(0.3f, -0.2f), new Vector2(8f, 0f), Mask(lureLayer));
			IgnoreWallsOnSensorActivate seeBanana = bananaSensor.gameObject.AddComponent<IgnoreWallsOnSensorActivate>();
			seeBanana.movingAnimal = walk;
			seeBanana.animator = animator;
			seeBanana.isFacingRight = true;

			GameObject crate = Obj("Crate", 5.5f, 0f);
			Box(crate, 0.6f, 0.6f, false);
			crate.AddComponent<DestroyOnAnimal>();

			GameObject banana = Obj("Banana", 8f, 3f);
			banana.layer = lureLayer;
			// A solid box that lands on the floor, and a trigger a little deeper that feels the ground.
			Box(banana, 0.5f, 0.5f, false);
			Box(banana, 0.5f, 0.6f, true);
			Rigidbody2D bananaBody = banana.AddComponent<Rigidbody2D>();
			bananaBody.isKinematic = true;
			banana.AddComponent<Animator>();
			banana.AddComponent<Lure>().slippingAnim = new AnimationClip { name = "anim_BananaSlipping", length = 0.5f };
			SwingMovement swing = banana.AddComponent<SwingMovement>();
			swing.angle = 30f;
			swing.swingSpeed = 1f;
			banana.AddComponent<DropOnClick>();
			banana.AddComponent<DestroyOnLure>();
			banana.AddComponent<TutorialCompleteOnDropLure>();
		}

		// ---- 32: switches ----

		static void SwitchLevel()
		{
			// The level's trap at x 2.5 is the barbed wire.
			GameObject wire = Root("FireTrap");
			wire.name = "BarbedWire";
			wire.tag = "BarbedWire";
			Obj("BarbedWireSprite", 0f, 0f, wire.transform).AddComponent<SpriteRenderer>();
			GameHost.Build.Clip(wire, "anim__BarbedWirePop", 0.3f);
			GameObject limits = Obj("TrapLimits", 2.5f, 2f);
			limits.tag = "TrapLimits";
			Box(limits, 1f, 1f, true);

			GameObject mp = DragBlock("MP", -9.5f, LayerMask.NameToLayer("MP"), new LayerMask());
			mp.tag = "MP";

			GameObject pad = Obj("NewSwitch", -5.5f, 0f);
			Box(pad, 1f, 1f, true);
			pad.AddComponent<AudioSource>();
			GameHost.Build.Clip(pad, "anim_SwitchOn", 0.3f);
			GameHost.Build.Clip(pad, "anim_SwitchOff", 0.3f);
			NewSwitch newSwitch = pad.AddComponent<NewSwitch>();
			newSwitch.dangerZone = new GameObject[0];
			newSwitch.dangerZoneLimits = new GameObject[0];
			newSwitch.aud_SwitchOn = new AudioClip("SwitchOn", 0.3f);
			newSwitch.aud_SwitchOff = new AudioClip("SwitchOff", 0.3f);
			pad.AddComponent<TutorialCompleteOnSwitchActivated>();

			GameObject oldPad = Obj("Switch", -7.5f, 0f);
			Box(oldPad, 1f, 1f, true);
			oldPad.AddComponent<AudioSource>();
			GameHost.Build.Clip(oldPad, "anim_SwitchOn", 0.3f);
			GameHost.Build.Clip(oldPad, "anim_SwitchOff", 0.3f);
			Switch oldSwitch = oldPad.AddComponent<Switch>();
			oldSwitch.aud_SwitchOn = new AudioClip("SwitchOn", 0.3f);
			oldSwitch.aud_SwitchOff = new AudioClip("SwitchOff", 0.3f);
		}

		// ---- 33: trampoline and a big fall ----

		static void TrampolineLevel()
		{
			int ground = LayerMask.NameToLayer("Ground");
			// The floor ends at x 6; the pit's floor is 12 units lower, with the goal hat on it.
			GameObject floor = Root("Floor");
			floor.transform.position = new Vector3(-5f, -1f, 0f);
			floor.GetComponent<BoxCollider2D>().size = new Vector2(22f, 1f);
			GameObject pit = Obj("PitFloor", 13f, -13f);
			pit.layer = ground;
			Box(pit, 14f, 1f, false);
			Root("Wall", 4.5f).transform.position = new Vector3(18f, -11.5f, 0f);
			Root("GoalHat").transform.position = new Vector3(10f, -12.5f, 0f);
			Root("FireTrap").SetActive(false);

			// The bunnies fall: gravity on, they land on the ground, the fall plays.
			GameObject bunny = Root("SpawnHat").GetComponent<Spawner>().objectTemplate.gameObject;
			bunny.GetComponent<Rigidbody2D>().gravityScale = 1f;
			FallController fall = bunny.AddComponent<FallController>();
			fall.targetAnimator = bunny.GetComponent<Animator>();
			fall.trigger = "TriggerStars";

			GameObject trampoline = Obj("Trampoline", 2f, -0.4f);
			trampoline.transform.rotation = Quaternion.Euler(0f, 0f, -30f);
			Box(trampoline, 0.8f, 0.2f, true);
			trampoline.AddComponent<AudioSource>();
			Obj("BouncyBall", 0f, 0f, trampoline.transform).AddComponent<Animator>();
			Trampoline bounce = trampoline.AddComponent<Trampoline>();
			bounce.jumpPower = 6f;
			bounce.disrupt = true;
			bounce.disruptTime = 1f;
			bounce.aud_JumpTrampoline = new AudioClip("JumpTrampoline", 0.3f);
		}

		// ---- 34 and 36: the electric wire and the train ----

		static void WireLevel(bool oldWire)
		{
			Root("FireTrap").SetActive(false);
			// The wire stands under its own danger cycle, which blinks it red in the warning.
			GameObject wireCycle = Obj("WireCycle", 2.5f, 0f);
			Cycle(wireCycle, SafeTime);
			wireCycle.AddComponent<RedBlinkWarning>();
			GameObject wire = Obj("ElectricWire", 0f, 0f, wireCycle.transform);
			Box(wire, 0.5f, 1f, true);
			wire.AddComponent<SpriteRenderer>().sprite = new Sprite();
			wire.AddComponent<Animator>();
			wire.AddComponent<AudioSource>();
			if (oldWire)
			{
				// The older wire reports to the bunnies-captured UI by name.
				GameObject canvas = Root("Canvas_InGame");
				GameHost.Build.Obj("img_BunnyFace", canvas).AddComponent<Image>();
				GameHost.Build.Text("txt_BunniesCaptured", canvas, "0");
				ElectricWire electric = wire.AddComponent<ElectricWire>();
				electric.capturedBunny = new AudioClip("CapturedBunny", 0.5f);
				electric.deadBunny = new Sprite();
			}
			else
			{
				Trap trap = wire.AddComponent<Trap>();
				trap.isElectricWire = true;
				trap.capturedBunny = new AudioClip("CapturedBunny", 0.5f);
			}

			GameObject crossing = Obj("TrainCrossing", 0.5f, 0f);
			ElectricWireController cycle = Cycle(crossing, TrainSafeTime);
			GameObject train = Obj("Train", -9.5f, 0f);
			train.transform.SetParent(crossing.transform, true);
			Box(train, 10f, 1f, true);
			train.AddComponent<Trap>().capturedBunny = new AudioClip("TrainHit", 0.5f);
			crossing.AddComponent<TrainController>().train = train;
			TrainSoundController sound = crossing.AddComponent<TrainSoundController>();
			sound.audio = crossing.AddComponent<AudioSource>();
			sound.audio.clip = new AudioClip("TrainSound", 10f);
			sound.controller = cycle;
			sound.fadeOutTime = 1f;
		}

		// ---- Small builders ----

		static ElectricWireController Cycle(GameObject go, float safeTime)
		{
			ElectricWireController cycle = go.AddComponent<ElectricWireController>();
			cycle.safeTime = safeTime;
			cycle.warningTime = WarningTime;
			cycle.dangerTime = DangerTime;
			return cycle;
		}

		/// <summary>The scene's root object of that name (the first made, or the one at x).</summary>
		public static GameObject Root(string name, float? x = null)
		{
			return Engine.ActiveObjects().First(go => go.transform.parent == null && go.name == name
				&& (x == null || Mathf.Abs(go.transform.position.x - x.Value) < 0.01f));
		}

		public static LayerMask Mask(params int[] layers)
		{
			int value = 0;
			foreach (int layer in layers) value |= 1 << layer;
			return new LayerMask { value = value };
		}

		/// <summary>A post; one off the Ground layer (a drag limit, an animal wall) is only seen by rays, and bodies pass it.</summary>
		static GameObject Post(string name, float x, int layer)
		{
			GameObject post = Obj(name, x, 0.5f);
			post.layer = layer;
			Box(post, 0.2f, 3f, layer != LayerMask.NameToLayer("Ground"));
			return post;
		}

		public static Sensor SensorChild(GameObject owner, string name, Vector2 start, Vector2 direction, LayerMask mask)
		{
			Sensor sensor = Obj(name, 0f, 0f, owner.transform).AddComponent<Sensor>();
			sensor.start = start;
			sensor.direction = direction;
			sensor.sensorLayerMask = mask;
			return sensor;
		}

	}
}

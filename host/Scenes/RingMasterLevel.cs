using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
	/// <summary>
	/// Issue 7: ordinary levels (LevelScene.Build) with the ring master's events. The scripts name no
	/// level for them, so they take levels 47-55 (odd: the walk reaches the goal) and 48, 50 (the
	/// tigers; the fire trap moved out of the walk).
	///
	/// Each event level holds a RingMasterEvents object (tag "RMEvents") with the events that level
	/// enables, and the button "Button_RingMaster" (in Canvas_InGame) whose MessageCycler sends it
	/// "StartRMEvent" (no code sends it; the MessageCycler's inspector string carries the name).
	/// RingMasterEvents finds "Main Camera" and "CanvasHolder"; the invert finds "Directional light";
	/// the cage finds "HatCage"; the hats switch finds "HatSpawner" and "HatGoal", so at that level the
	/// spawn and goal hats carry those names.
	/// </summary>
	public static class RingMasterLevel
	{
		public const int InvertAndFlip = 47;
		public const int ShakeAndInk = 49;
		public const int Dangers = 51;
		public const int CageTheGoal = 53;
		public const int SwitchTheHats = 55;
		public const int MirrorTiger = 48;
		public const int FlipTiger = 50;

		/// <summary>Where the cage key shows: on the walk back to the goal.</summary>
		public static readonly Vector3 KeyPoint = new Vector3(-1f, 0f, 0f);
		/// <summary>Where the hats go at the switch: the spawn hat (facing left) and the goal hat.</summary>
		public static readonly Vector3 SpawnHatNewPoint = new Vector3(-3.5f, 0f, 0f);
		public static readonly Vector3 GoalHatNewPoint = new Vector3(0f, 0f, 0f);

		public static bool Has(int index)
		{
			return index == InvertAndFlip || index == ShakeAndInk || index == Dangers || index == CageTheGoal
				|| index == SwitchTheHats || index == MirrorTiger || index == FlipTiger;
		}

		public static void Build(int index)
		{
			LevelScene.Build(index);
			if (index == MirrorTiger || index == FlipTiger)
			{
				Tiger(index == MirrorTiger);
				return;
			}

			int ground = LayerMask.NameToLayer("Ground");
			GameObject canvas = GameObject.Find("Canvas_InGame");
			GameHost.Build.Obj("Directional light");
			GameHost.Build.Obj("CanvasHolder");

			// ---- The event object ----
			GameObject rmObject = GameHost.Build.Obj("RingMasterEvents");
			rmObject.tag = "RMEvents";
			rmObject.AddComponent<AudioSource>();
			RingMasterEvents rm = rmObject.AddComponent<RingMasterEvents>();
			rm.ringMasterEvilLaugh = GameHost.Build.Sound("RingMasterEvilLaugh", 2f);
			rm.hatsDisappearingSound = GameHost.Build.Sound("HatsDisappearing", 0.5f);
			rm.hatsAppearingSound = GameHost.Build.Sound("HatsAppearing", 0.5f);
			rm.flipEffectSound = GameHost.Build.Sound("FlipEffect", 0.5f);
			rm.myRingMasterAnimation = GameHost.Build.Hidden(GameHost.Build.Obj("RingMasterAnimation", canvas));
			GameHost.Build.Clip(rm.myRingMasterAnimation, "anim__RingMasterEventIntro", 3.8f);
			rm.myEQInvert = GameHost.Build.Hidden(GameHost.Build.Obj("EventQuotesInvert", canvas));
			GameHost.Build.Clip(rm.myEQInvert, "anim__EventQuotesInvert", 1.3f);
			rm.myEQFlip = GameHost.Build.Hidden(GameHost.Build.Obj("EventQuotesFlip", canvas));
			GameHost.Build.Clip(rm.myEQFlip, "anim__EventQuotesFlip", 1.3f);
			GameObject smoke = GameHost.Build.Obj("RMSmokePoof");
			smoke.AddComponent<SpriteRenderer>();
			smoke.AddComponent<ParticleSystem>();
			rm.mySmokePoff = GameHost.Build.Prefab(smoke);
			rm.myHiddenDagers = new GameObject[0];

			// ---- The trigger: a button whose cycler sends the event's name ----
			Button button = GameHost.Build.Button("Button_RingMaster", canvas);
			MessageCycler cycler = button.gameObject.AddComponent<MessageCycler>();
			cycler.objects = new GameObject[] { rmObject };
			cycler.message = "StartRMEvent";
			cycler.loop = true;
			button.onClick.AddListener(cycler.SendNext);

			switch (index)
			{
				case InvertAndFlip:
					rm.isInvertScreen = true;
					rm.isFlipScreen = true;
					break;
				case ShakeAndInk:
					rm.isShakeDevice = true;
					rm.isInkSplash = true;
					break;
				case Dangers:
					rm.isFallingDanger = true;
					rm.isHiddenDanger = true;
					rm.myFalingDanger = FallingDanger();
					// The hidden danger: a fire trap on the walk to the goal, shown by the event.
					GameObject hidden = GameHost.Build.Obj("HiddenFireTrap");
					hidden.transform.position = new Vector3(-1.5f, 0f, 0f);
					TrapBox(hidden);
					rm.myHiddenDagers = new GameObject[] { hidden };
					break;
				case CageTheGoal:
					rm.isHatGoalCaged = true;
					rm.myHatCageKey = Cage(ground);
					break;
				case SwitchTheHats:
					rm.isHatsSwitch = true;
					HatsToSwitch(rm);
					break;
			}
		}

		/// <summary>A fire trap that falls from above the walk (made at the origin, it places itself).</summary>
		static GameObject FallingDanger()
		{
			GameObject root = GameHost.Build.Obj("FallingDanger");
			GameObject rock = GameHost.Build.Obj("FallingFireTrap", root);
			rock.transform.localPosition = new Vector3(2f, 6f, 0f);
			TrapBox(rock);
			Rigidbody2D body = rock.AddComponent<Rigidbody2D>();
			body.gravityScale = 1f;
			return GameHost.Build.Prefab(root);
		}

		static void TrapBox(GameObject go)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1f, 1f);
			box.isTrigger = true;
			go.AddComponent<Animator>();
			go.AddComponent<Trap>().capturedBunny = GameHost.Build.Sound("CapturedBunny", 0.5f);
		}

		/// <summary>
		/// The cage over the goal hat (on the Ground layer: a locked cage is a wall the bunnies turn
		/// at) and its key on the walk back to the goal.
		/// </summary>
		static HatCageKey Cage(int ground)
		{
			GameObject cageObject = GameHost.Build.Obj("HatCage");
			cageObject.transform.position = new Vector3(-3.5f, 0.25f, 0f);
			cageObject.layer = ground;
			BoxCollider2D cageBox = cageObject.AddComponent<BoxCollider2D>();
			cageBox.size = new Vector2(1.6f, 2f);
			cageObject.AddComponent<AudioSource>();
			GameHost.Build.Clip(cageObject, "anim_HatCageIntro", 0.5f);
			GameHost.Build.Clip(cageObject, "anim_HatCageBroken", 0.5f);
			HatGoalCage cage = cageObject.AddComponent<HatGoalCage>();
			cage.mySprite = cageObject.AddComponent<SpriteRenderer>();
			cage.hatCagedSound = GameHost.Build.Sound("HatCaged", 0.5f);
			cage.keyGottenSound = GameHost.Build.Sound("KeyGotten", 0.5f);

			GameObject keyObject = GameHost.Build.Obj("HatCageKey");
			keyObject.transform.position = KeyPoint;
			BoxCollider2D keyBox = keyObject.AddComponent<BoxCollider2D>();
			keyBox.size = new Vector2(0.5f, 0.5f);
			keyBox.isTrigger = true;
			GameHost.Build.Clip(keyObject, "anim_HatCageKeyIntro", 0.5f);
			HatCageKey key = keyObject.AddComponent<HatCageKey>();
			key.mySprite = keyObject.AddComponent<SpriteRenderer>();
			return key;
		}

		/// <summary>
		/// The hats take the names the switch finds, their scale animations, the goal's number with
		/// its HatNumberFlip (two levels down, as it reads its grandparent), and the two markers.
		/// </summary>
		static void HatsToSwitch(RingMasterEvents rm)
		{
			GameObject spawnHat = GameObject.Find("SpawnHat");
			spawnHat.name = "HatSpawner";
			GameObject goalHat = GameObject.Find("GoalHat");
			goalHat.name = "HatGoal";
			foreach (GameObject hat in new[] { spawnHat, goalHat })
			{
				GameHost.Build.Clip(hat, "anim_HatScaleDown", 0.5f);
				GameHost.Build.Clip(hat, "anim_HatScaleUp", 0.5f);
			}
			GameObject sign = GameHost.Build.Obj("GoalHatSign", goalHat);
			GameHost.Build.Obj("GoalHatSignNumber", sign).AddComponent<HatNumberFlip>();

			rm.mySpawnHatNewPosition = GameHost.Build.Obj("SpawnHatNewPosition");
			rm.mySpawnHatNewPosition.transform.position = SpawnHatNewPoint;
			rm.mySpawnHatNewPosition.transform.eulerAngles = new Vector3(0f, 180f, 0f);
			rm.myGoalHatNewPosition = GameHost.Build.Obj("GoalHatNewPosition");
			rm.myGoalHatNewPosition.transform.position = GoalHatNewPoint;
		}

		/// <summary>
		/// A tiger on the walk (x 1.5): the bunny that passes it stops the walkers while the arrows
		/// (tagged GreenBarrel and BlueBarrel) slide or the flip icon spins, then NewRingMasterEvents
		/// mirrors (horizontal) or flips (vertical) its platforms.
		/// </summary>
		static void Tiger(bool horizontal)
		{
			// Behind the right wall both before the mirror (x 4.5) and after it (x 7.5).
			GameObject.Find("FireTrap").transform.position = new Vector3(9f, 0f, 0f);

			GameObject eventsObject = GameHost.Build.Obj("NewRingMasterEvents");
			NewRingMasterEvents events = eventsObject.AddComponent<NewRingMasterEvents>();
			if (horizontal)
			{
				// Empty: the walls tagged Ground are found at the first mirror.
				events.sPlatforms = new GameObject[0];
				foreach (GameObject go in Engine.ActiveObjects())
				{
					if (go.name == "Wall") go.tag = "Ground";
				}
			}
			else
			{
				GameObject platform = GameHost.Build.Obj("FlipPlatform");
				platform.transform.position = new Vector3(-6f, 2f, 0f);
				platform.AddComponent<SpriteRenderer>().sortingOrder = 0;
				events.sPlatforms = new GameObject[] { platform };
			}

			GameObject right = GameHost.Build.Obj("ArrowRight");
			right.tag = "GreenBarrel";
			right.transform.position = new Vector3(-28f, -4f, 0f);
			right.AddComponent<SpriteRenderer>();
			right.AddComponent<ArrowAnimation>().enabled = false;
			GameObject left = GameHost.Build.Obj("ArrowLeft");
			left.tag = "BlueBarrel";
			left.transform.position = horizontal ? new Vector3(28f, 4f, 0f) : new Vector3(45f, 0f, 0f);
			left.AddComponent<SpriteRenderer>();
			ArrowAnimation leftArrow = left.AddComponent<ArrowAnimation>();
			leftArrow.Left = true;
			leftArrow.enabled = false;
			left.AddComponent<FlipThingyAnimation>().enabled = false;

			GameObject tiger = GameHost.Build.Obj(horizontal ? "TigerMirror" : "TigerFlip");
			tiger.transform.position = new Vector3(1.5f, 0f, 0f);
			BoxCollider2D box = tiger.AddComponent<BoxCollider2D>();
			box.size = new Vector2(0.5f, 1f);
			box.isTrigger = true;
			tiger.AddComponent<SpriteRenderer>();
			EventNewTiger eventTiger = tiger.AddComponent<EventNewTiger>();
			eventTiger.myRingMasterEvents = events;
			eventTiger.isHorizontal = horizontal;
			eventTiger.isVertical = !horizontal;
		}
	}
}

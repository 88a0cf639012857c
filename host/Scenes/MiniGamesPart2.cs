// The mini games of part 2, one setup each (build list "Sc_MG_06".."09"; WorldLevelManager names
// the first three): Key Master, Bugs Swatter, Fruit Thrower and the platform-order game. Each holds
// its game manager with the objects it looks up or is given, its HUD, and the frame every mini game
// shares (MiniGameFrame: tutorial intro, end screen, pause menu). The camera sees x -8.9..8.9,
// y -5..5.
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
	public static class MiniGamesPart2
	{
		public const int KeyMaster = 6, BugsSwatter = 7, FruitThrower = 8, PlatformOrder = 9;

		/// <summary>Builds mini game `number` if it is one of part 2; false otherwise.</summary>
		public static bool Setup(int number)
		{
			switch (number)
			{
				case KeyMaster: BuildKeyMaster(); return true;
				case BugsSwatter: BuildBugsSwatter(); return true;
				case FruitThrower: BuildFruitThrower(); return true;
				case PlatformOrder: BuildPlatformOrder(); return true;
				default: return false;
			}
		}

		// ---- Key Master: the key bobs at the left; a tap lunges it right, into the keyhole or the wall ----

		/// <summary>Where the key bobs (x) and how far its lunge reaches: the keyhole, then the wall behind it.</summary>
		public const float KeyX = -6f, KeyHoleX = 2f, WallX = 3.5f, KeyTravel = 4f;

		static void BuildKeyMaster()
		{
			Persistent.Ensure();
			// The whole screen takes the tap (OnMouseDown → the key's AttemptOpen), in front of the rest.
			GameObject go = At("GameManager_OD", null, 0f, 0f, -1f);
			Box(go, 18f, 10f);
			MiniGameFrame f = MiniGameFrame.Build(go, "Tap to push the key into the keyhole", "StartGame", 3, 6, 10);
			Text score;
			GameObject hud = Hud(out score);
			Build.Add<AudioSource>(go);
			GameManager_OD gm = Build.Add<GameManager_OD>(go);
			gm.miniGameName = WorldLevelManager.MG06Name;
			gm.myKeys = new GameObject[0];
			gm.myKeyHolders = new GameObject[0];
			gm.myLevels = new GameObject[0];
			gm.keyUnlock = Build.Sound("sfx_KeyUnlock");
			gm.keyWrong = Build.Sound("sfx_KeyWrong");
			gm.numberOfKeyLeft = 3;
			gm.scorePoints = score;
			gm.timerScoreWinScreen = f.WinScore;
			gm.WinScreen = f.WinScreen;
			gm.myLevelPlayerPrefsStrings = f.PrefsStrings;
			gm.txtNewHighScore = f.TxtNewHighScore;
			gm.HighScore = f.HighScore;
			gm.txtHighScore = f.TxtHighScore;
			gm.txtCoinsCurrency = f.TxtCoins;
			gm.uiOnKeys = new GameObject[3];
			gm.uiOffKeys = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				gm.uiOnKeys[i] = Build.Obj("Key_On_0" + (i + 1), hud);
				gm.uiOffKeys[i] = Build.Hidden(Build.Obj("Key_Off_0" + (i + 1), hud));
				Build.Clip(gm.uiOffKeys[i], "Anim_KeyBreak_01", 0.5f);
				Build.Add<AudioSource>(gm.uiOffKeys[i]).clip = Build.Sound("sfx_KeyBreak", 0.5f);
			}

			// The key: it bobs between the marks, lunges 10 units right (the keyhole and the wall are in reach).
			GameObject key = At("Key", null, KeyX, 0f);
			Box(key, 1.5f, 0.5f);
			Body(key);
			MGKey mgKey = Build.Add<MGKey>(key);
			mgKey.topPosition = At("KeyTop", null, KeyX, KeyTravel).transform;
			mgKey.bottomPosition = At("KeyBottom", null, KeyX, -KeyTravel).transform;
			mgKey.velocity = 2f;
			Build.Add<KeyHole>(key).myGameManager = gm;
			gm.key = key.transform;

			// The keyhole, moved up and down each round; the wall ("Nothing") behind it takes a miss.
			GameObject hole = At("KeyHole", null, KeyHoleX, 0f);
			hole.tag = "KeyHole";
			Box(hole, 1.5f, 1f, true);
			KeyHolePosition position = Build.Add<KeyHolePosition>(hole);
			position.topLimit = At("KeyHoleTop", null, KeyHoleX, KeyTravel).transform;
			position.bottomLimit = At("KeyHoleBottom", null, KeyHoleX, -KeyTravel).transform;
			position.key = key;
			gm.keyHole = hole.transform;
			gm.myKeyHole = hole;
			GameObject wall = At("Wall", null, WallX, 0f);
			wall.tag = "Nothing";
			Box(wall, 1f, 12f, true);
		}

		// ---- Bugs Swatter: flies wander over the bunny's face and sting it; tap them ----

		static void BuildBugsSwatter()
		{
			Persistent.Ensure();
			GameObject go = Build.Obj("GameManager_BL");
			MiniGameFrame f = MiniGameFrame.Build(go, "Swat the flies before they sting the bunny", "StartGame", 5, 10, 20);
			Text score;
			GameObject hud = Hud(out score);
			Build.Add<AudioSource>(go).clip = Build.Sound("sfx_Sting", 0.5f);
			GameManager_BL gm = Build.Add<GameManager_BL>(go);
			gm.miniGameName = WorldLevelManager.MG07Name;
			gm.timeToSting = 4f;
			gm.numberOfStingsLeft = 3;
			gm.difficultyStep = 0.25f;
			gm.gameTimerTxt = Build.Text("txtTimer", hud, "0");
			gm.numberOfHopsTxt = score;
			gm.numberOfHopsWinTxt = f.WinScore;
			gm.winScreen = f.WinScreen;
			gm.myLevelPlayerPrefsStrings = f.PrefsStrings;
			gm.txtNewHighScore = f.TxtNewHighScore;
			gm.HighScore = f.HighScore;
			gm.txtHighScore = f.TxtHighScore;
			gm.txtCoinsCurrency = f.TxtCoins;
			gm.bunnyStings = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				gm.bunnyStings[i] = Build.Hidden(Build.Obj("Sting_0" + (i + 1), hud));
			}

			// The bunny's face, at the bottom: a tap on it closes its eyes.
			GameObject face = At("BunnyFace", null, 0f, -3.5f, 1f);
			Box(face, 4f, 3f);
			Build.Add<AudioSource>(face).clip = Build.Sound("sfx_BunnyOuch", 0.3f);
			BunnyFace_BL bunnyFace = Build.Add<BunnyFace_BL>(face);
			bunnyFace.timeClosingEyes = 0.5f;
			bunnyFace.bunnyFaces = new[] { Build.Obj("Face_Normal", face), Build.Hidden(Build.Obj("Face_EyesClosed", face)) };

			// A fly, and the group of three that starts the game.
			GameObject poof = Build.Prefab(Build.Obj("SmokePoof"));
			Build.Add<ParticleSystem>(poof);
			gm.fly = Build.Prefab(Fly("Fly", null, poof));
			GameObject group = Build.Obj("GroupOfLice");
			for (int i = 0; i < 3; i++)
			{
				Fly("Fly", group, poof);
			}
			gm.groupOfLice = Build.Prefab(group).transform;
		}

		static GameObject Fly(string name, GameObject parent, GameObject poof)
		{
			GameObject fly = Build.Obj(name, parent);
			Box(fly, 1f, 1f);
			Build.Add<AudioSource>(fly).clip = Build.Sound("sfx_Swat", 0.2f);
			Lice_BL lice = Build.Add<Lice_BL>(fly);
			lice.mySprite = Build.Obj("Sprite", fly);
			Build.Add<SpriteRenderer>(lice.mySprite).sprite = new Sprite();
			lice.myBam = Build.Hidden(Build.Obj("Bam", fly));
			lice.smokePoof = poof;
			lice.allowedArea = new Rect(-7f, -4f, 14f, 8f);
			return fly;
		}

		// ---- Fruit Thrower: throw fruit at the spinning target; rings score, the bunny costs a life ----

		/// <summary>Ring radii, from ring One (the middle, 5 points) out to ring Five (1 point).</summary>
		public static readonly float[] RingRadii = { 0.5f, 1f, 1.5f, 2f, 2.5f };
		public static readonly string[] RingNames = { "One", "Two", "Three", "Four", "Five" };
		/// <summary>Where the bunny stands on the target before it turns.</summary>
		public static readonly Vector3 BunnySpot = new Vector3(0f, 1.75f, 0f);

		static void BuildFruitThrower()
		{
			Persistent.Ensure();
			GameObject go = Build.Obj("GameManager_KT");
			// The tutorial's fade starts the first game as the play button does.
			MiniGameFrame f = MiniGameFrame.Build(go, "Throw fruit at the target, not at the bunny", "OnClickPlay", 10, 25, 50);
			Text score;
			GameObject hud = Hud(out score);
			GameManager_KT gm = Build.Add<GameManager_KT>(go);
			gm.miniGameName = WorldLevelManager.MG08Name;
			gm.gamePanel = hud;
			gm.scoreNumber = score;
			gm.timer = Build.Text("txtTimer", hud, "30.00");
			gm.gameOverText = Build.Text("txtGameOver", hud, "Game over");
			gm.gameOverText.enabled = false;
			gm.stats = Build.Text("txtStats", hud, "");
			gm.lives = new Image[3];
			for (int i = 0; i < 3; i++)
			{
				gm.lives[i] = Build.Add<Image>(Build.Obj("Life_0" + (i + 1), hud));
			}
			gm.playButton = Build.Button("btn_Play", null, gm.OnClickPlay);
			gm.WinScreen = f.WinScreen;
			gm.scoreForWinScreen = f.WinScore;
			gm.myLevelPlayerPrefsStrings = f.PrefsStrings;
			gm.txtNewHighScore = f.TxtNewHighScore;
			gm.HighScore = f.HighScore;
			gm.txtHighScore = f.TxtHighScore;
			gm.txtCoinsCurrency = f.TxtCoins;

			// What plays: the target (rings, the bunny, the clocks) and the thrower.
			gm.sceneVisuals = Build.Hidden(Build.Obj("SceneVisuals"));
			GameObject target = At("Target", gm.sceneVisuals, 0f, 0f);
			RotateTarget rotate = Build.Add<RotateTarget>(target);
			rotate.rotateSpeed = 20f;
			rotate.rotateSpeedUpRate = 2f;
			gm.targetObject = target;
			for (int i = 0; i < RingNames.Length; i++)
			{
				CircleCollider2D ring = Build.Add<CircleCollider2D>(Build.Obj("Ring_" + RingNames[i], target));
				ring.radius = RingRadii[i];
				ring.isTrigger = true;
			}
			GameObject bunny = At("BunnyTarget", target, BunnySpot.x, BunnySpot.y);
			Build.Add<CircleCollider2D>(bunny).radius = 0.4f;
			SpriteRenderer bunnySprite = Build.Add<SpriteRenderer>(bunny);
			bunnySprite.sprite = new Sprite();

			TargetTimeRunner runner = Build.Add<TargetTimeRunner>(target);
			runner.timer = gm.timer;
			runner.timeToWait = 5f;
			runner.timeBonus = 3f;
			runner.ammountOfBoosters = 4;
			runner.boostPos = new[] { new Vector2(0.3f, 0.2f), new Vector2(-0.3f, 0.2f), new Vector2(0.3f, -0.2f), new Vector2(-0.3f, -0.2f) };
			GameObject clock = Build.Obj("TimeBooster");
			Build.Add<SpriteRenderer>(clock).sprite = new Sprite();
			Build.Add<CircleCollider2D>(clock).radius = 2.5f;	// shown at a fifth of its scale: 0.5
			Build.Add<TimeBoostCollision>(clock);
			runner.timeBooster = Build.Prefab(clock);
			GameObject splat = Build.Obj("FruitSplat");
			Build.Add<SpriteRenderer>(splat).sprite = new Sprite();
			runner.fruitSplat = Build.Prefab(splat);
			gm.targetTimerScript = runner;

			GameObject thrower = At("FruitThrower", gm.sceneVisuals, 0f, 0f);
			FruitGameMechanics mechanics = Build.Add<FruitGameMechanics>(thrower);
			mechanics.shootCooldown = 0.5f;
			mechanics.crosshair = Build.Add<SpriteRenderer>(Build.Obj("Crosshair", thrower));
			mechanics.crosshair.enabled = false;
			mechanics.ammoNo = Build.Text("txtAmmo", hud, "Loaded");
			mechanics.Score = score;
			mechanics.directorScript = gm;
			mechanics.timer = gm.timer;
			mechanics.bunnySprite = bunnySprite;
			mechanics.lives = gm.lives;
			mechanics.fruitBullet = Build.Prefab(Fruit());
		}

		/// <summary>The thrown fruit: it lands where it was thrown; only then its collider is on.</summary>
		static GameObject Fruit()
		{
			GameObject fruit = Build.Obj("Fruit");
			CircleCollider2D circle = Build.Add<CircleCollider2D>(fruit);
			circle.radius = 0.2f;
			circle.isTrigger = true;
			circle.enabled = false;	// FruitBulletFire turns it on when the fruit lands
			Body(fruit);
			FruitBulletFire fire = Build.Add<FruitBulletFire>(fruit);
			fire.fruitSprite = Build.Obj("FruitSprite", fruit);
			Build.Add<SpriteRenderer>(fire.fruitSprite).sprite = new Sprite();
			GameObject shadow = Build.Obj("FruitShadow");
			Build.Add<SpriteRenderer>(shadow).sprite = new Sprite();
			fire.fruitShadow = Build.Prefab(shadow);
			fire.throwTime = 2f;
			fire.apexHeight = 1f;
			fire.randomRotationMin = 90f;
			fire.randomRotationMax = 360f;
			fire.TargetScript = Build.Add<DetectTargetHit>(fruit);
			return fruit;
		}

		// ---- The platform-order game: tap the platforms in the order shown, round by round ----

		/// <summary>The layouts: platform values left to right, and the order to tap them in.</summary>
		public static readonly int[][] EasyOrders = { new[] { 2, 1, 3 }, new[] { 3, 2, 1 } };
		public static readonly int[][] MediumOrders = { new[] { 4, 1, 3, 2 }, new[] { 2, 4, 1, 3 } };
		public static readonly int[][] HardOrders = { new[] { 5, 3, 1, 4, 2 }, new[] { 1, 5, 2, 4, 3 } };
		public const float PlatformSpacing = 2.5f;

		static void BuildPlatformOrder()
		{
			Persistent.Ensure();
			GameObject go = Build.Obj("GameManager_PA");
			GameManager_PA gm = null;
			MiniGameFrame f = MiniGameFrame.Build(go, "Tap the platforms in the order shown", "StartGame", 2, 5, 8, () => gm.FirstTimeClick());
			Text score;
			GameObject hud = Hud(out score);
			Build.Add<AudioSource>(go);
			gm = Build.Add<GameManager_PA>(go);
			gm.miniGameName = "Platform Order";
			gm.neededRounds = 10;
			gm.numberOfBunniesLeft = 3;
			gm.gameTimeLength = 10f;
			gm.timeBetweenRounds = 0.5f;
			gm.upperDifficultyNeededScore = 3;
			gm.platMovingTime = 0.3f;
			gm.loseRoundSound = Build.Sound("sfx_LoseRound");
			gm.WinRoundSound = Build.Sound("sfx_WinRound");
			gm.clickOnPlatformSound = Build.Sound("sfx_ClickPlatform", 0.2f);
			gm.numberOfRoundsTxt = score;
			gm.numberOfRoundsWinTxt = f.WinScore;
			gm.gameTimerTxt = Build.Text("txtTimer", hud, "");
			gm.clockDial = Build.Add<Image>(Build.Obj("ClockDial", hud));
			gm.txtHarder = Build.Hidden(Build.Text("txtHarder", hud, "Harder!").gameObject);
			gm.uiBunnyHappy = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				gm.uiBunnyHappy[i] = Build.Obj("BunnyHappy_0" + (i + 1), hud);
			}
			gm.winScreen = f.WinScreen;
			gm.myLevelPlayerPrefsStrings = f.PrefsStrings;
			gm.txtNewHighScore = f.TxtNewHighScore;
			gm.HighScore = f.HighScore;
			gm.txtHighScore = f.TxtHighScore;
			gm.txtCoinsCurrency = f.TxtCoins;
			gm.resultSlots = new Transform[5];
			for (int i = 0; i < 5; i++)
			{
				gm.resultSlots[i] = At("ResultSlot_0" + (i + 1), null, -5f + 2.5f * i, -3.5f).transform;
			}
			gm.gameEasyLevels = Layouts("Easy", EasyOrders, out gm.gameEasyLevelNeededValues);
			gm.gameMediumLevels = Layouts("Medium", MediumOrders, out gm.gameMediumLevelNeededValues);
			gm.gameHardLevels = Layouts("Hard", HardOrders, out gm.gameHardLevelNeededValues);
		}

		/// <summary>
		/// One prefab per order: platforms valued 1..n left to right ("Platform_1".."Platform_n"), the
		/// order shown above them, and the NeededResult the manager checks taps against.
		/// </summary>
		static GameObject[] Layouts(string difficulty, int[][] orders, out NeededResult[] needed)
		{
			GameObject[] levels = new GameObject[orders.Length];
			needed = new NeededResult[orders.Length];
			for (int l = 0; l < orders.Length; l++)
			{
				GameObject level = Build.Obj("Level_" + difficulty + "_0" + (l + 1));
				Build.Add<LevelManager_PA>(level);
				needed[l] = Build.Add<NeededResult>(level);
				needed[l].neededResult = orders[l];
				int n = orders[l].Length;
				GameObject order = At("Order", level, 0f, 3f);
				Build.Add<TextMesh>(order).text = "Tap: " + string.Join(" ", orders[l]);
				for (int p = 1; p <= n; p++)
				{
					GameObject platform = At("Platform_" + p, level, (p - (n + 1) / 2f) * PlatformSpacing, 0.5f);
					Box(platform, 2f, 0.6f);
					Build.Add<SpriteRenderer>(platform).sprite = new Sprite();
					Build.Add<Platform_PA>(platform).platformValue = p;
				}
				levels[l] = Build.Prefab(level);
			}
			return levels;
		}

		// ---- Parts ----

		/// <summary>The game's own HUD: its score (or round) text.</summary>
		static GameObject Hud(out Text score)
		{
			GameObject hud = Build.Obj("HUD");
			score = Build.Text("txtGameScore", hud, "0");
			return hud;
		}

		/// <summary>A kinematic body without gravity, so its collider gets trigger messages.</summary>
		static void Body(GameObject go)
		{
			Rigidbody2D body = Build.Add<Rigidbody2D>(go);
			body.isKinematic = true;
			body.gravityScale = 0f;
		}
	}
}

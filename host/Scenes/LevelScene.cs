/*
 * Builds the scene for every plain level. Build(index) lays the floor and walls on the Ground
 * layer, then creates GameState with its result handlers, the pickup manager, a bunny prefab, the
 * spawn hat, the goal hat, the trap, the in-game canvas with its pause, lose and win panels, and
 * last the spawn-hat intro. The prefab from BunnyTemplate becomes the Spawner's template. The
 * Spawner starts disabled and is handed to the AnimationHandler that SpawnHatIntro builds.
 * UIManager_inGame is added only after the panels and the win stats exist, because the buttons are
 * then wired to its methods.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
	/// <summary>
	/// The ordinary level, one setup for every plain level of the build list (Build(index)). It holds
	/// what the level's scripts look up by name, tag or type, are given in their fields, or reach by
	/// message: GameState with the level's result handlers, the in-game UI and its panels, the pickup
	/// manager (no treats in a plain level), the intro that fills the spawn hat, the spawn hat, the
	/// bunny template, the goal hat, walls, a trap, the main camera.
	///
	/// Two layouts, chosen by the index:
	/// - odd indexes (1, 3, 5 ...): the walk reaches the goal. A bunny leaves the hat (x 0) to the
	///   right, turns at the wall (x 4.5) and walks left into the goal hat (x -3.5), about 3 seconds.
	///   The trap stands behind the wall, out of reach.
	/// - even indexes (2, 4, 6 ...): the walk reaches the trap. The trap (a fire trap) stands at x 2.5,
	///   before the wall, so every bunny walks into it; the goal hat is never reached.
	/// The ground and walls are on the "Ground" layer, which is all the bunnies' sensors look for.
	/// </summary>
	public static class LevelScene
	{
		/// <summary>Where to tap to spawn a bunny: on the spawn hat, above the bunnies' path.</summary>
		public static readonly Vector3 HatPoint = new Vector3(0f, 1f, 0f);

		/// <summary>
		/// Goes to GameState as targetBunnies and is also the text on the goal hat's needed-bunnies
		/// label, so both always show the same number.
		/// </summary>
		public const int TargetBunnies = 3;
		public const int LostBunniesLimit = 3;

		/// <summary>True for the layout whose walk ends in the goal hat.</summary>
		public static bool WalkReachesGoal(int index)
		{
			// Only the trap's x depends on this. For example, 7 % 2 == 1 gives the goal layout,
			// while 8 % 2 == 0 puts the trap at x 2.5.
			return index % 2 == 1;
		}

		/// <summary>
		/// The key under which each level's score is kept, by build index. The menus read the same
		/// table (LevelPlayerPrefsStrings), so it is public.
		/// </summary>
		public static string[] ScoreKeys()
		{
			// Eighty keys cover indexes 0 to 79. This includes every build index the build list
			// uses: scene 0, levels 1 to 64 and the mini games 65 to 73. For example, index 12
			// gets "LEVEL_SCORE_12". An index of 80 or more has no entry.
			string[] keys = new string[80];
			for (int i = 0; i < keys.Length; i++)
			{
				keys[i] = "LEVEL_SCORE_" + i;
			}
			return keys;
		}

		public static void Build(int index)
		{
			// NameToLayer gives a layer number. groundMask below sets only that layer's bit, so if
			// Ground were layer 8, its value would be 256.
			int ground = LayerMask.NameToLayer("Ground");
			int bunnyLayer = LayerMask.NameToLayer("Bunny");
			LayerMask groundMask = new LayerMask { value = 1 << ground };
			bool reachesGoal = WalkReachesGoal(index);

			Persistent.Ensure();

			// ---- Camera (its MusicSpawner makes the music player when none lives on) ----
			Camera camera = Prefabs.MainCamera(true);
			// The camera sits at z -10, in front of the level at z 0. An orthographic size of 5
			// shows 10 units of height, from y -5 to 5.
			camera.transform.position = new Vector3(0f, 0f, -10f);
			camera.orthographicSize = 5f;
			camera.gameObject.AddComponent<CameraShake>();

			// ---- Ground and walls ----
			Box(Obj("Floor", 0f, -1f), 30f, 1f, false).gameObject.layer = ground;
			// The floor spans y -1.5 to -0.5. Each wall is 3 high around y 0.5, spanning y -1 to
			// 2, so it stands on the floor. The right wall at x 4.5 is where a bunny walking right
			// from the hat turns.
			Box(Obj("Wall", 4.5f, 0.5f), 0.5f, 3f, false).gameObject.layer = ground;
			// The left wall is at x -7.5, beyond the goal hat at -3.5.
			Box(Obj("Wall", -7.5f, 0.5f), 0.5f, 3f, false).gameObject.layer = ground;

			// ---- Level data (template) ----
			GameObject levelDataTemplate = new GameObject("PersistentLevelDataTemplate");
			// The template starts with an empty bunnyKillers list. It is made a prefab and handed
			// to GameState below as persistentLevelDataTemplate.
			levelDataTemplate.AddComponent<PersistentLevelData>().bunnyKillers = new System.Collections.Generic.List<string>();
			Engine.Prefab(levelDataTemplate);

			// ---- GameState, with the handlers of its own messages ----
			GameObject gameStateObject = Obj("GameState", 0f, 0f);
			LevelPlayerPrefsStrings prefsStrings = gameStateObject.AddComponent<LevelPlayerPrefsStrings>();
			// This is the same table the boss scene gives its LevelPlayerPrefsStrings.
			prefsStrings.playerPrefsLevelStrings = ScoreKeys();
			GameState gameState = gameStateObject.AddComponent<GameState>();
			gameState.targetBunnies = TargetBunnies;
			gameState.lostBunniesLimit = LostBunniesLimit;
			gameState.winScreenDelay = 1f;
			// The four world names are indexed by WhatsCurrentWorld(index). Any result outside 0
			// to 3 would throw an IndexOutOfRangeException here.
			gameState.episodeName = new[] { WorldLevelManager.world01Name, WorldLevelManager.world02Name, WorldLevelManager.world03Name, WorldLevelManager.world04Name }[WorldLevelManager.WhatsCurrentWorld(index)];
			gameState.persistentLevelDataTemplate = levelDataTemplate.transform;
			gameState.myLevelPlayerPrefsStrings = prefsStrings;
			// An empty array: a plain level has no caged animals.
			gameState.cagedAnimalsWinPanel = new GameObject[0];
			Prefabs.AddLoadingManager(gameStateObject);
			gameStateObject.AddComponent<AudioSource>();
			NextLevelOnComplete nextLevel = gameStateObject.AddComponent<NextLevelOnComplete>();
			// These are placeholder clips made directly with a name and a length, as Build.Sound
			// does.
			nextLevel.WinningMusic = new AudioClip("WinningMusic", 3f);
			LoseLevel loseLevel = gameStateObject.AddComponent<LoseLevel>();
			loseLevel.LosingMusic = new AudioClip("LosingMusic", 3f);
			gameStateObject.AddComponent<LevelRecordingManager>();

			// ---- Pickups: a plain level has no target sequence ----
			GameObject pickupObject = Obj("PickupManager", 0f, 0f);
			pickupObject.AddComponent<AudioSource>();
			PickupManager pickupManager = pickupObject.AddComponent<PickupManager>();
			// An empty sequence means there are no pickups to collect in order.
			pickupManager.targetSequence = new SequentialPickup.Type[0];
			GameObject trail = new GameObject("PickupTrailWinScreen");
			Engine.Prefab(trail);
			// Both trails are empty objects marked as prefabs, so the manager has templates to
			// instantiate.
			pickupManager.pickupTrailWinScreen = trail.transform;
			GameObject gameTrail = new GameObject("PickupTrail");
			Engine.Prefab(gameTrail);
			pickupManager.pickupTrail = gameTrail.transform;

			GameObject smoke = Obj("SmokePoof", 0f, 0f);
			smoke.AddComponent<ParticleSystem>();

			// ---- The bunny template ----
			GameObject bunny = BunnyTemplate(groundMask, bunnyLayer);

			// ---- The spawn hat ----
			GameObject hat = Obj("SpawnHat", 0f, 0f);
			// The hat's trigger is 1.5 square and raised by 0.5, so it covers y -0.25 to 1.25 at x
			// -0.75 to 0.75. HatPoint (0, 1) lies inside it.
			BoxCollider2D hatCollider = Box(hat, 1.5f, 1.5f, true);
			hatCollider.offset = new Vector2(0f, 0.5f);
			hat.AddComponent<AudioSource>().clip = new AudioClip("HatPop", 0.3f);
			hat.AddComponent<Animator>();
			Spawner spawner = hat.AddComponent<Spawner>();
			// The spawner clones the bunny prefab built just above.
			spawner.objectTemplate = bunny.transform;
			spawner.spawnDirection = Spawner.SpawnDirection.RIGHT;
			spawner.bunniesAvailable = 10;
			// Three bunnies match the three spawn icons built below and TargetBunnies.
			spawner.totalBunnies = 3;
			spawner.bunnyIconOn = new Sprite();
			spawner.bunnyIconOff = new Sprite();
			spawner.BunnySpawnedIcons = new SpriteRenderer[3];
			for (int i = 0; i < 3; i++)
			{
				// For i = 0, 1, 2 the icons sit at x -0.5, 0 and 0.5, 1.5 above the hat.
				spawner.BunnySpawnedIcons[i] = Obj("BunnySpawnedIcon" + i, -0.5f + i * 0.5f, 1.5f, hat.transform).AddComponent<SpriteRenderer>();
			}
			spawner.BunnyBankCount = Obj("BunnyBankCount", 0f, -0.8f, hat.transform).AddComponent<TextMesh>();
			spawner.ParticleEffcet = Obj("BankParticles", 0f, 0f, hat.transform);
			spawner.ParticleEffcet.AddComponent<ParticleSystem>();
			// The intro turns the spawner on when the bank bunnies are in the hat.
			spawner.enabled = false;
			// The click trigger is given the same spawner and its own particle system, which sits
			// 0.5 above the hat.
			SpawnerClickTrigger clickTrigger = hat.AddComponent<SpawnerClickTrigger>();
			clickTrigger.magicHatParticle = Obj("MagicHatParticle", 0f, 0.5f, hat.transform).AddComponent<ParticleSystem>();
			clickTrigger.mySpawner = spawner;
			hat.AddComponent<SpawnerBunnyCount>();

			GameObject hatHead = Obj("BunnyHatHead", 0f, 1f, hat.transform);
			BunnyHatHead bunnyHatHead = hatHead.AddComponent<BunnyHatHead>();
			bunnyHatHead.bunnyHeadHatAnim = hatHead.AddComponent<Animator>();
			// The face is a child of the hat head, which sits 1 above the hat.
			bunnyHatHead.myBunnyFace = Obj("BunnyFace", 0f, 0f, hatHead.transform);

			// ---- The goal hat ----
			GameObject goalObject = Obj("GoalHat", -3.5f, 0f);
			Box(goalObject, 1f, 1.5f, true);
			goalObject.AddComponent<AudioSource>();
			goalObject.AddComponent<Animator>();
			Goal goal = goalObject.AddComponent<Goal>();
			goal.savedBunny = new AudioClip("SavedBunny", 0.5f);
			goal.particleEffect = Hidden(Obj("GoalParticles", 0f, 0.5f, goalObject.transform));
			goal.winParticleEffect = Hidden(Obj("GoalWinParticles", 0f, 0.5f, goalObject.transform));
			goal.neededBunnies = Obj("NumberOfBunniesNeeded", 0f, 1.2f, goalObject.transform).AddComponent<TextMesh>();
			// This shows "3", from TargetBunnies.
			goal.neededBunnies.text = TargetBunnies.ToString();
			goal.rainBow = Obj("GoalRainbow", 0f, 1f, goalObject.transform).transform;
			goal.bunnySignRight = Hidden(Obj("BunnySignRight", -3f, 1.5f, goalObject.transform));
			// Both signs start hidden at the same local spot, -3 left of and 1.5 above the goal.
			goal.bunnySignLeft = Hidden(Obj("BunnySignLeft", -3f, 1.5f, goalObject.transform));

			// ---- The trap ----
			GameObject trapObject = Obj("FireTrap", reachesGoal ? 7f : 2.5f, 0f);
			// A 1 by 1 trigger. At x 2.5 (even index) it lies on the rightward walk from the hat
			// at 0, before the wall at 4.5. At x 7 it is past that wall.
			Box(trapObject, 1f, 1f, true);
			trapObject.AddComponent<Animator>();
			trapObject.AddComponent<Trap>().capturedBunny = new AudioClip("CapturedBunny", 0.5f);

			// ---- In-game UI ----
			GameObject canvas = Ui("Canvas_InGame");
			// The canvas is tied to the level camera made above.
			canvas.AddComponent<Canvas>().worldCamera = camera;

			GameObject panelGame = Ui("Panel_Game", canvas.transform);
			// One Animation holds both placeholder clips. anim_UILevelIntro is added first.
			panelGame.AddComponent<Animation>().AddPlaceholderClip("anim_UILevelIntro", 1f);
			panelGame.GetComponent<Animation>().AddPlaceholderClip("anim_PickUpsUIIntro", 0.5f);
			GameObject puChain = Ui("PUChain", panelGame.transform);
			Button pauseButton = UiButton("Button_Pause", panelGame.transform);
			LevelIntro levelIntro = panelGame.AddComponent<LevelIntro>();
			// Only indexes 1 and 2 (and below) set isNoPickUpUI.
			levelIntro.isNoPickUpUI = index <= 2;

			GameObject flash = Ui("LostBunnyFlash", canvas.transform);
			Image flashImage = flash.AddComponent<Image>();
			// The flash starts as fully transparent red. FlashEffect is given 0.2 as its fade time
			// and 0.5 as its final alpha.
			flashImage.color = new Color(1f, 0f, 0f, 0f);
			FlashEffect flashEffect = flash.AddComponent<FlashEffect>();
			flashEffect.fadeTime = 0.2f;
			flashEffect.finalAlpha = 0.5f;

			GameObject lostCounterObject = Ui("LostBunnyCounter", canvas.transform);
			LostBunnyCounter lostCounter = lostCounterObject.AddComponent<LostBunnyCounter>();
			lostCounter.lostBunniesBox = Ui("LostBunniesBox", lostCounterObject.transform);
			lostCounter.lostBunniesBox.AddComponent<Animation>().AddPlaceholderClip("anim__LostBunnyCounterComingDown", 0.5f);
			// The counter starts showing "00".
			lostCounter.lostBunniesNumber = UiText("LostBunniesNumber", lostCounter.lostBunniesBox.transform, "00");

			// Pause panel: found by name by UIManager_inGame, so it is active at load.
			GameObject pausePanel = Ui("Panel_Pause-J", canvas.transform);
			// The resume button carries its own UnPause component. Its UnPauseGame is wired below.
			Button resumeButton = UiButton("Button_Resume", pausePanel.transform);
			UnPause unPause = resumeButton.gameObject.AddComponent<UnPause>();
			Button pauseRestartButton = UiButton("Button_Restart", pausePanel.transform);
			Button pauseMenuButton = UiButton("Button_Menu", pausePanel.transform);

			// Like the pause panel, the lose panel is left active at load and named with the "-J"
			// suffix.
			GameObject losePanel = Ui("Panel_Lose-J", canvas.transform);
			UiText("Text_Lose", losePanel.transform, "Oh no!");
			Button loseRestartButton = UiButton("Button_Restart", losePanel.transform);
			Button loseMenuButton = UiButton("Button_Menu", losePanel.transform);

			WinScreenStats winStats;
			// WinPanel returns the panel and passes the stats back through out. The manager is
			// fetched back from the panel.
			GameObject winPanel = WinPanel(canvas.transform, index, out winStats);
			WinScreenManager winManager = winPanel.GetComponent<WinScreenManager>();

			GameObject miniGameNotice = Hidden(Ui("PopUpMiniGameNotice", canvas.transform));
			// Seven hidden name objects, MiniGameName1 to MiniGameName7, sit under the hidden
			// notice.
			GameObject[] miniGameNames = new GameObject[7];
			for (int i = 0; i < miniGameNames.Length; i++)
			{
				miniGameNames[i] = Hidden(Ui("MiniGameName" + (i + 1), miniGameNotice.transform));
			}

			UIManager_inGame ui = canvas.AddComponent<UIManager_inGame>();
			ui.myLevelPlayerPrefsStrings = prefsStrings;
			ui.myPickupManager = pickupManager;
			ui.lostBunnyFlash = flashImage;
			ui._winScreenStats = winStats;
			// The same index == 1 test sets WinScreenStats.isFirstLevel inside WinPanel.
			ui.isFirstLevel = index == 1;
			// Empty arrays give the UI manager no particles, faces or quotes to show.
			ui.winScreenParticleEffects = new TurnOffParticle[0];
			ui.bunnyResultFaces = new GameObject[0];
			ui.quotesResultText = new GameObject[0];
			ui.myPopUpMiniGameNotice = miniGameNotice;
			ui.miniGamesNames = miniGameNames;
			// mySavedNo is the goal hat's needed-bunnies label.
			ui.mySavedNo = goal.neededBunnies.gameObject;

			// The buttons are wired only now, since each listener is a method of the
			// UIManager_inGame added just above.
			pauseButton.onClick.AddListener(ui.PauseGame);
			resumeButton.onClick.AddListener(unPause.UnPauseGame);
			pauseRestartButton.onClick.AddListener(ui.RestartLevel);
			pauseMenuButton.onClick.AddListener(ui.BackToMenu);
			loseRestartButton.onClick.AddListener(ui.RestartLevel);
			loseMenuButton.onClick.AddListener(ui.BackToMenu);
			// Transform.Find matches direct children by name and also finds them while the share
			// controls are hidden. WinPanel must keep the names Button_Next, Button_Restart and
			// Button_Menu.
			Transform controls = winManager.panelShareControls.transform;
			controls.Find("Button_Next").GetComponent<Button>().onClick.AddListener(ui.NextLevel);
			controls.Find("Button_Restart").GetComponent<Button>().onClick.AddListener(ui.RestartLevel);
			controls.Find("Button_Menu").GetComponent<Button>().onClick.AddListener(ui.BackToMenu);

			// ---- The intro: the bank bunnies walk into a hat that then flies to the spawn hat ----
			SpawnHatIntro(canvas.transform, spawner, groundMask);
		}

		// ---- Parts ----

		/// <summary>A bunny's walker: its body's collider, sound, animator and sprite, and the
		/// movement with its right, left and ground sensors.</summary>
		public static PlatformerBunnyMovement Walker(GameObject bunny, LayerMask groundMask)
		{
			// The circle collider must be added here before BunnyTemplate's SaveOnGoal. SaveOnGoal
			// fetches it with GetComponent, and it is the only CircleCollider2D on the bunny.
			bunny.AddComponent<CircleCollider2D>().radius = 0.4f;
			bunny.AddComponent<AudioSource>();
			bunny.AddComponent<Animator>();
			bunny.AddComponent<SpriteRenderer>();
			PlatformerBunnyMovement movement = bunny.AddComponent<PlatformerBunnyMovement>();
			movement.movingSpeed = 3.2f;
			movement.hitWall = new AudioClip("HitWall", 0.3f);
			// Each sensor is a child made by ToolsLevels.SensorChild with two vectors pointing
			// right, left or down and the given mask. Only layers in that mask count.
			movement.rightSensor = ToolsLevels.SensorChild(bunny, "RightSensor", new Vector2(0.3f, 0f), new Vector2(0.5f, 0f), groundMask);
			movement.leftSensor = ToolsLevels.SensorChild(bunny, "LeftSensor", new Vector2(-0.3f, 0f), new Vector2(-0.5f, 0f), groundMask);
			movement.groundSensor = ToolsLevels.SensorChild(bunny, "GroundSensor", new Vector2(0f, -0.3f), new Vector2(0f, -0.5f), groundMask);
			return movement;
		}

		/// <summary>A bunny's death in a trap: its sounds, the fire and lightning effects and the tint.</summary>
		public static void TrapDeath(GameObject bunny)
		{
			// Adds DestroyOnTrap and fills all its clips with placeholders. Everything is built on
			// the given bunny only.
			DestroyOnTrap destroyOnTrap = bunny.AddComponent<DestroyOnTrap>();
			destroyOnTrap.capturedBunny = new AudioClip("CapturedBunny", 0.5f);
			destroyOnTrap.dieFromFire = new AudioClip("DieFromFire", 0.5f);
			destroyOnTrap.dieFromElectricity = new AudioClip("DieFromElectricity", 0.5f);
			destroyOnTrap.dieSlowMotion = new AudioClip("DieSlowMotion", 0.5f);
			destroyOnTrap.crocClip = new AudioClip("Croc", 0.5f);
			destroyOnTrap.trapClip = new AudioClip("Trap", 0.5f);
			destroyOnTrap.bunnyGotHit = new AudioClip("BunnyGotHit", 0.5f);
			// The fire and lightning effects and both sound sources are children at the bunny's
			// origin.
			destroyOnTrap.FireEffect = Obj("FireEffect", 0f, 0f, bunny.transform);
			destroyOnTrap.FireEffect.AddComponent<ParticleSystem>();
			destroyOnTrap.LightningEffect = Obj("LightningEffect", 0f, 0f, bunny.transform);
			destroyOnTrap.LightningEffect.AddComponent<ParticleSystem>();
			destroyOnTrap.tintEffectScript = bunny.AddComponent<TintFlash>();
			destroyOnTrap.bunnyhitSource = Obj("BunnyHitSound", 0f, 0f, bunny.transform).AddComponent<AudioSource>();
			// This line must come after bunnyGotHit is set above, or the source would get no clip.
			destroyOnTrap.bunnyhitSource.clip = destroyOnTrap.bunnyGotHit;
			destroyOnTrap.otherSfxSource = Obj("OtherSound", 0f, 0f, bunny.transform).AddComponent<AudioSource>();
		}

		static GameObject BunnyTemplate(LayerMask groundMask, int bunnyLayer)
		{
			// The template is built at the root with new GameObject rather than Obj, then made a
			// prefab.
			GameObject bunny = new GameObject("Bunny");
			bunny.tag = "Player";
			bunny.layer = bunnyLayer;
			Rigidbody2D body = bunny.AddComponent<Rigidbody2D>();
			// With gravity scale 0, the body does not fall under gravity.
			body.gravityScale = 0f;
			PlatformerBunnyMovement movement = Walker(bunny, groundMask);

			SaveOnGoal saveOnGoal = bunny.AddComponent<SaveOnGoal>();
			saveOnGoal.myCollider = bunny.GetComponent<CircleCollider2D>();
			ScaleRepeate scale = bunny.AddComponent<ScaleRepeate>();
			// The scale target is full size going up and zero going down, each step taking 0.5.
			scale.scaleVectorUp = Vector3.one;
			scale.scaleVectorDown = Vector3.zero;
			scale.timeToScale = 0.5f;
			bunny.AddComponent<RegisterBunnyDeath>();

			// TrapDeath runs after Walker so its effects sit on the finished walker.
			TrapDeath(bunny);
			SlowMotionDeath slowMotion = bunny.AddComponent<SlowMotionDeath>();
			slowMotion.activeTime = 0.5f;
			slowMotion.slowAmmount = 0.3f;
			slowMotion.minForce = 50f;
			slowMotion.maxForce = 100f;
			slowMotion.rotate = 360f;
			slowMotion.scaleAmmount = 1.5f;
			bunny.AddComponent<DieBehaviour>();
			bunny.AddComponent<HopBunny>();

			// Marking the bunny as a prefab takes its children too: the sensors, effects and sound
			// sources.
			Engine.Prefab(bunny);
			return bunny;
		}

		static GameObject WinPanel(Transform canvas, int index, out WinScreenStats stats)
		{
			// The win panel is left active, but its refill panel and share controls start hidden.
			GameObject panel = Ui("Panel_Win-J", canvas);
			WinScreenManager manager = panel.AddComponent<WinScreenManager>();
			manager.RefillPanel = Hidden(Ui("RefillPanel", panel.transform));
			manager.panelShareControls = Hidden(Ui("Panel_ShareControls", panel.transform));
			manager.buttons = new PanelMoveAnimation[3];
			string[] buttonNames = { "Button_Next", "Button_Restart", "Button_Menu" };
			for (int i = 0; i < buttonNames.Length; i++)
			{
				Button button = UiButton(buttonNames[i], manager.panelShareControls.transform);
				PanelMoveAnimation move = button.gameObject.AddComponent<PanelMoveAnimation>();
				// The button delays are 0, 0.1 and 0.2 for Next, Restart and Menu.
				move.delayToAnimate = 0.1f * i;
				manager.buttons[i] = move;
			}

			GameObject statsObject = Ui("WinScreenStats", panel.transform);
			stats = statsObject.AddComponent<WinScreenStats>();
			stats.isFirstLevel = index == 1;
			stats.happyMeterSpeed = 0.1f;
			stats.heartMoveSpeed = 0.5f;
			stats.heartScaleSpeed = 0.3f;
			stats.coinsAnimTime = 0.2f;
			stats.happyMeterParticlesSpeed = 0.5f;
			stats.coinsToBadgeDelay = 0.5f;
			stats.showButtonsDelay = 0.5f;
			stats.mgPopupDelay = 1f;
			// The killed-bunnies badge starts hidden, and its tweener text starts inactive.
			stats.bunnyKilledBadge = Hidden(Ui("BunnyKilledBadge", statsObject.transform));
			stats.KilledBunnies = UiText("KilledBunnies", stats.bunnyKilledBadge.transform, "0");
			stats.killedBunniesTweener = UiText("KilledBunniesTweener", stats.bunnyKilledBadge.transform, "");
			stats.killedBunniesTweener.gameObject.SetActive(false);
			// Each badge is a UI object with a single Image child named name + "Icon".
			stats.cagedAnimalsBadge = Badge("CagedAnimalsBadge", statsObject.transform);
			stats.portalBadge = Badge("PortalBadge", statsObject.transform);
			stats.virtualCurrencyBadge = Hidden(Ui("VirtualCurrencyBadge", statsObject.transform));
			stats.currencyRewardText = UiText("CurrencyReward", stats.virtualCurrencyBadge.transform, "0");
			stats.totalCurrencyCountText = UiText("TotalCurrencyCount", stats.virtualCurrencyBadge.transform, "");
			stats.currencyPointTweener = UiText("CurrencyPointTweener", stats.virtualCurrencyBadge.transform, "");
			stats.currencyPointTweener.gameObject.SetActive(false);
			stats.Pickups = UiText("Pickups", statsObject.transform, "");
			stats.OrderFollowed = UiText("OrderFollowed", statsObject.transform, "");

			GameObject meter = Ui("HappyMeter", statsObject.transform);
			stats.happyMeter = meter.AddComponent<Image>();
			stats.happyMeterGlow = Ui("HappyMeterGlow", meter.transform).AddComponent<Image>();
			stats.happyMeterPointsText = UiText("HappyMeterPoints", meter.transform, "0%");
			GameObject heart = Ui("Heart", statsObject.transform);
			stats.heartFiller = Ui("HeartFiller", heart.transform).AddComponent<Image>();
			stats.targetHeart = Ui("TargetHeart", statsObject.transform).transform;
			// The heart target sits 200 to the right of the stats' origin.
			stats.targetHeart.localPosition = new Vector3(200f, 0f, 0f);
			stats.particleInititalPos = Ui("ParticleStart", statsObject.transform).transform;
			stats.particleDestination = Ui("ParticleEnd", meter.transform).transform;
			stats.rewardSound = statsObject.AddComponent<AudioSource>();
			stats._coinSound = Ui("CoinSound", statsObject.transform).AddComponent<AudioSource>();
			stats.AudioForFull = new AudioClip("HappyMeterFull", 1f);
			stats.AudioNormal = new AudioClip("HappyMeterNormal", 1f);

			// The coin is built at the root with its own RectTransform, like Ui builds objects,
			// and made a prefab that the stats clone.
			GameObject coin = new GameObject("Coin");
			coin.AddComponent<RectTransform>();
			Coin coinScript = coin.AddComponent<Coin>();
			coinScript.sfx = coin.AddComponent<AudioSource>();
			Engine.Prefab(coin);
			stats.coinsPrefab = coin.transform;
			stats._initialPositionPositionCoins = Ui("CoinsStart", statsObject.transform).transform;
			stats.targetCoins = new Transform[3];
			for (int i = 0; i < stats.targetCoins.Length; i++)
			{
				stats.targetCoins[i] = Ui("CoinTarget" + i, statsObject.transform).transform;
				// The three coin targets sit at x -50, 0 and 50, all at y 100.
				stats.targetCoins[i].localPosition = new Vector3(-50f + 50f * i, 100f, 0f);
			}

			// The bank bunnies shown at the end count up to the bank's count.
			stats.bunnyBankAvatar = Hidden(Ui("BunnyBankAvatar", statsObject.transform));
			stats.bunnyBank = UiText("BunnyBankCount", stats.bunnyBankAvatar.transform, "0");
			// The counter works on the same Text it sits on, and it has its own AudioSource.
			NumberIncrement countUp = stats.bunnyBank.gameObject.AddComponent<NumberIncrement>();
			countUp._text = stats.bunnyBank;
			countUp.sound = stats.bunnyBank.gameObject.AddComponent<AudioSource>();
			countUp._IncrementReward = UiText("IncrementReward", stats.bunnyBankAvatar.transform, "");
			countUp._IncrementReward.gameObject.SetActive(false);

			stats.LightsParent = Ui("Lights", statsObject.transform);
			stats.titleResultText = UiText("TitleResult", statsObject.transform, "");
			stats.resultsRibbon = Ui("ResultsRibbon", statsObject.transform);
			string[] results = { "Text_Perfect", "Text_Great", "Text_Good", "Text_TryAgain" };
			stats.resultTexts = new GameObject[results.Length];
			for (int i = 0; i < results.Length; i++)
			{
				// Substring(5) drops "Text_", so "Text_TryAgain" shows "TryAgain". The titles
				// below keep the same order: Perfect, Great, Good, Try again.
				stats.resultTexts[i] = UiText(results[i], stats.resultsRibbon.transform, results[i].Substring(5)).gameObject;
			}
			stats.titleResultValues = new string[] { "Perfect", "Great", "Good", "Try again" };
			manager._winScreenStats = stats;
			return panel;
		}

		/// <summary>
		/// Adds no components to the badge itself, only to its icon.
		/// </summary>
		static GameObject Badge(string name, Transform parent)
		{
			GameObject badge = Ui(name, parent);
			Ui(name + "Icon", badge.transform).AddComponent<Image>();
			return badge;
		}

		/// <summary>
		/// Builds the intro panel, the bank-bunny prefab and the three scripts that run the intro.
		/// These are SpawnHatLevelIntro, BunnyBankIntro and AnimationHandler, and each is wired to
		/// the others at the end.
		/// </summary>
		static void SpawnHatIntro(Transform canvas, Spawner spawner, LayerMask groundMask)
		{
			// The intro stands far off the level (x 100), so its bunnies touch nothing of the level.
			GameObject panel = Ui("Panel_SpawnHatIntro", canvas);
			panel.transform.position = new Vector3(100f, 0f, 0f);
			Image bg = Ui("IntroBG", panel.transform).AddComponent<Image>();
			bg.color = new Color(0f, 0f, 0f, 1f);
			GameObject rainbow = Ui("IntroRainbow", panel.transform);
			GameObject floor = Ui("IntroFloor", panel.transform);

			GameObject introHat = Hidden(Ui("IntroHat", panel.transform));
			introHat.transform.localPosition = Vector3.zero;
			BoxCollider2D introHatCollider = introHat.AddComponent<BoxCollider2D>();
			// The trigger is 4 wide and 200 tall, centred on the hat, so a bunny walking right
			// meets it at any height from -100 to 100.
			introHatCollider.size = new Vector2(4f, 200f);
			introHatCollider.isTrigger = true;
			PanelSizeAnimation hatPop = introHat.AddComponent<PanelSizeAnimation>();
			hatPop.maxScale = new Vector3(1.2f, 1.2f, 1f);

			GameObject bunnies = Ui("IntroBunnies", panel.transform);
			GameObject spawnPoint = Ui("IntroSpawnPosition", panel.transform);
			// The bank bunnies start 16 units to the left of the intro hat, which stands at the
			// panel's local 0.
			spawnPoint.transform.localPosition = new Vector3(-16f, 0f, 0f);

			// The bank bunny: walks right into the intro hat and reports to the intro there.
			GameObject bankBunny = new GameObject("BunnyBank");
			bankBunny.AddComponent<RectTransform>();
			bankBunny.AddComponent<Rigidbody2D>().gravityScale = 0f;
			bankBunny.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
			bankBunny.AddComponent<Animator>();
			PlatformerBunnyMovement walk = bankBunny.AddComponent<PlatformerBunnyMovement>();
			// A mask of no layers makes every sensor find nothing. Together with ignoreWalls, the
			// bunny keeps walking right.
			walk.ignoreWalls = true;
			LayerMask nothing = new LayerMask { value = 0 };
			walk.rightSensor = ToolsLevels.SensorChild(bankBunny, "RightSensor", new Vector2(0.3f, 0f), new Vector2(0.5f, 0f), nothing);
			walk.leftSensor = ToolsLevels.SensorChild(bankBunny, "LeftSensor", new Vector2(-0.3f, 0f), new Vector2(-0.5f, 0f), nothing);
			walk.groundSensor = ToolsLevels.SensorChild(bankBunny, "GroundSensor", new Vector2(0f, -0.3f), new Vector2(0f, -0.5f), nothing);
			// The bunny's collision object name is the intro hat's name.
			bankBunny.AddComponent<DestroyOnListedObject>().collisionObjectName = "IntroHat";
			// The bank bunny is made a prefab and given to the intro as introBunny.
			Engine.Prefab(bankBunny);

			SpawnHatLevelIntro intro = panel.AddComponent<SpawnHatLevelIntro>();
			intro.BunnyHat = introHat;
			intro.sourceCouner = UiText("SourceCounter", panel.transform, "");
			intro.sinkCounter = UiText("SinkCounter", introHat.transform, "0");
			// The sink counter starts at "0" and inactive.
			intro.sinkCounter.gameObject.SetActive(false);
			intro.animationCounter = UiText("AnimationCounter", panel.transform, "");
			intro.sound = panel.AddComponent<AudioSource>();
			intro.sound.clip = new AudioClip("BunnyIntoHat", 0.2f);
			intro.BG = bg;
			GameObject popping = Ui("PoppingBunny", introHat.transform);
			intro.bunnyAnimator = popping.AddComponent<Animator>();
			// The popping bunny's animator starts disabled.
			intro.bunnyAnimator.enabled = false;
			intro.spawnHat = hatPop;
			intro.rainBow = rainbow;
			intro.textSpeed = 0.1f;
			intro.bgFadeDelay = 0.5f;
			intro.bgAlphaSpeed = 0.02f;
			intro.mergeDelay = 0.5f;
			intro.introBunny = bankBunny;
			intro.burst = Ui("Burst", introHat.transform).AddComponent<ParticleSystem>();
			intro.ring = Ui("Ring", introHat.transform).AddComponent<ParticleSystem>();
			intro.aura = Ui("Aura", introHat.transform).AddComponent<ParticleSystem>();
			intro.floorObject = floor;
			intro.parentObject = (RectTransform)bunnies.transform;
			// There is only one spawn position: the point 16 to the left of the hat.
			intro.spawnPosition = new RectTransform[] { (RectTransform)spawnPoint.transform };
			intro.sfxPitchMod = 0.05f;
			intro.startDelay = 1f;
			intro.countShowDelay = 1f;

			// The finger that shows where to tap, and the hat's bunny count, once the hat is in place.
			GameObject hatCount = Ui("SpawnHatCount", canvas);
			// The hat count starts at zero scale. Its AnimationStart names the same clip added on
			// the line before.
			hatCount.transform.localScale = Vector3.zero;
			hatCount.AddComponent<Animation>().AddPlaceholderClip("anim_SpawnHatCountIntro", 0.5f);
			AnimationStart hatCountStart = hatCount.AddComponent<AnimationStart>();
			hatCountStart.animationString = "anim_SpawnHatCountIntro";
			BunnyBankIntro bankIntro = panel.AddComponent<BunnyBankIntro>();
			bankIntro.spawnHatAnimator = hatCountStart;
			bankIntro.fingerTutorial = Hidden(Ui("FingerTutorial", canvas));
			bankIntro.SpawnHatCount = hatCount;
			bankIntro.BunnyBankText = UiText("BunnyBankText", panel.transform, "");
			bankIntro.BunnyBankTextSpawnHat = UiText("BunnyBankTextSpawnHat", hatCount.transform, "");

			GameObject target = Ui("SpawnHatTarget", panel.transform);
			// The hat's target sits 300 below the panel's origin.
			target.transform.localPosition = new Vector3(0f, -300f, 0f);
			AnimationHandler handler = panel.AddComponent<AnimationHandler>();
			handler.targetObject = introHat;
			handler.targetPosition = (RectTransform)target.transform;
			handler.tweenTimeDelay = 0.2f;
			handler.tweenTime = 0.3f;
			// The handler receives the spawner, the background and both intros.
			handler.shouldDisableOnReach = true;
			handler.bg = bg;
			handler.spawnScript = spawner;
			handler.intro = bankIntro;
			handler.isBunnyBankIntro = true;
			handler.BBIntroScrip = intro;
			// These back links can only be set once the handler and both intros exist, so the
			// three reference each other.
			bankIntro.animHandler = handler;
			intro._animHandler = handler;
		}

		// ---- Small builders ----

	}
}

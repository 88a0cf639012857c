using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
	/// <summary>
	/// The boss level (build indexes 13, 28, 45, 64; bossNumber 1 to 4): the ring master's
	/// colour-sequence fight. What the scripts look up, are given or reach by message:
	/// - "SequenceGame" (UI): SequenceGameController and the receivers of its messages on the same
	///   object (SequenceGameContainer, SequenceGameTextController, SequenceGameLevelController,
	///   ButtonHighlighter, ButtonPopStopper), ModifyControllerSequence, an AudioSource.
	/// - "Buttons": the four colour buttons (Button_Blue/Green/Red/Yellow, with UIPulse) wired to
	///   PressedBlue/Green/Red/Yellow, ShuffleButtons, ShowBarrelButton and Button_Barrel
	///   (OnBarrelDrop). Bosses 1 and 3 drop the barrel at once; bosses 2 and 4 use the barrel
	///   button (isUsingBarrelButton).
	/// - "BarrelDrop": the Instantiator with the barrel prefab (Barrel, BarrelEffect), above the
	///   trapdoor (TempFallBarrel) and the boss, so a barrel falls straight onto him.
	/// - "bossLvl_RingMaster": PathFollower with SimpleDecision, BossAnimationController,
	///   BossContinuations, DieByBarrels (one heart per round to win), WinOnTarget. His path goes
	///   down toward the bunny: one node per failed round; the third reaches "BossTarget".
	/// - "LevelEnd": HandleLevelEnd with its panels, LevelPlayerPrefsStrings, LevelRecordingManager.
	/// - "Canvas_Boss": UIManager_PauseMenu (with the LoadingManager it sends LoadLevel), the hearts,
	///   the time bar, the round pop-ups, the pause, win and lose panels.
	/// SkipThisLevel is not here: "ISBOSSLEVELON" is never written, so it would always skip the boss.
	/// </summary>
	public static class BossScene
	{
		public const float IntroTime = 2f;
		public const float TimePerButton = 2f;
		public static readonly Vector3 BossStart = new Vector3(0f, 2f, 0f);

		public static int Hearts(int bossNumber) { return bossNumber <= 2 ? 3 : 4; }

		public static bool UsesBarrelButton(int bossNumber) { return bossNumber % 2 == 0; }

		/// <summary>Where the win panel's Next button goes: the world map transition, or the end.</summary>
		public static string NextScene(int bossNumber)
		{
			return bossNumber < 4 ? "Scene_EnvTransition_0" + bossNumber : "Scene_EndGameResult_01";
		}

		public static void Build(int bossNumber)
		{
			int hearts = Hearts(bossNumber);
			bool barrelButton = UsesBarrelButton(bossNumber);
			int normalBarrel = LayerMask.NameToLayer("NormalBarrel");
			LayerMask.NameToLayer("FallingBarrel");

			Persistent.Ensure();
			Camera camera = Prefabs.MainCamera(true);
			camera.transform.position = new Vector3(0f, 0f, -10f);

			// ---- Level end: HandleLevelEnd and what its Win looks up ----
			GameObject levelEnd = GameHost.Build.Obj("LevelEnd");
			LevelPlayerPrefsStrings prefsStrings = levelEnd.AddComponent<LevelPlayerPrefsStrings>();
			prefsStrings.playerPrefsLevelStrings = LevelScene.ScoreKeys();
			levelEnd.AddComponent<LevelRecordingManager>();
			levelEnd.AddComponent<AudioSource>().playOnAwake = false;
			HandleLevelEnd handleLevelEnd = levelEnd.AddComponent<HandleLevelEnd>();
			handleLevelEnd.myLevelPlayerPrefsStrings = prefsStrings;
			handleLevelEnd.winMusic = GameHost.Build.Sound("music_BossWin", 3f);
			handleLevelEnd.loseMusic = GameHost.Build.Sound("music_BossLose", 3f);

			// ---- The UI ----
			GameObject canvas = Ui("Canvas_Boss");
			canvas.AddComponent<Canvas>().worldCamera = camera;
			UIManager_PauseMenu pauseMenu = canvas.AddComponent<UIManager_PauseMenu>();
			pauseMenu.isBossLevel = true;
			LoadingManager loading = Prefabs.AddLoadingManager(canvas);

			GameObject sequenceObject = Ui("SequenceGame", canvas.transform);
			sequenceObject.transform.localPosition = new Vector3(-300f, 250f, 0f);

			// The colour buttons and the barrel button.
			GameObject buttons = Ui("Buttons", canvas.transform);
			SequenceGameController controller = sequenceObject.AddComponent<SequenceGameController>();
			string[] colours = { "Blue", "Green", "Red", "Yellow" };
			UnityEngine.Events.UnityAction[] presses = { controller.PressedBlue, controller.PressedGreen, controller.PressedRed, controller.PressedYellow };
			List<RectTransform> colourButtons = new List<RectTransform>();
			for (int i = 0; i < colours.Length; i++)
			{
				Button b = UiButton("Button_" + colours[i], buttons.transform);
				b.transform.localPosition = new Vector3(-300f + 200f * i, -250f, 0f);
				b.transform.localScale = Vector3.one * 1.925f;	// ShowBarrelButton's shown size
				b.gameObject.AddComponent<UIPulse>();
				b.onClick.AddListener(presses[i]);
				colourButtons.Add((RectTransform)b.transform);
			}
			ShuffleButtons shuffle = buttons.AddComponent<ShuffleButtons>();
			shuffle.type = LeanTweenType.easeInOutBack;
			shuffle.Buttons = colourButtons;
			Button barrelButtonObject = UiButton("Button_Barrel", buttons.transform);
			barrelButtonObject.transform.localPosition = new Vector3(0f, -250f, 0f);
			barrelButtonObject.transform.localScale = Vector3.zero;	// shown by RevealBarrelButton
			ShowBarrelButton showBarrel = buttons.AddComponent<ShowBarrelButton>();
			showBarrel.type = LeanTweenType.easeInOutBack;
			showBarrel.barrelButton = (RectTransform)barrelButtonObject.transform;
			showBarrel.Buttons = new List<RectTransform>(colourButtons);

			// The round's pop-ups (shown unless the barrel button is used).
			GameObject shade = Hidden(Ui("ImageShade", canvas.transform));
			shade.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.5f);
			GameObject completePopup = Hidden(Ui("Popup_SequenceComplete", canvas.transform));
			UiText("Text", completePopup.transform, "Great!");
			GameObject failedPopup = Hidden(Ui("Popup_SequenceFailed", canvas.transform));
			UiText("Text", failedPopup.transform, "Too slow!");

			// The hearts, one per round to win.
			GameObject heartsObject = Ui("Hearts", canvas.transform);
			GameObject[] heartSprites = new GameObject[hearts];
			for (int i = 0; i < hearts; i++)
			{
				heartSprites[i] = Ui("Heart_" + (i + 1), heartsObject.transform);
				heartSprites[i].transform.localPosition = new Vector3(300f + 60f * i, 300f, 0f);
				heartSprites[i].AddComponent<Image>();
				heartSprites[i].AddComponent<ParticleSystem>();
			}

			GameObject timeBar = Ui("TimeBar", canvas.transform);
			SequenceGameTimeImageFill fill = timeBar.AddComponent<SequenceGameTimeImageFill>();
			fill.image = timeBar.AddComponent<Image>();
			fill.controller = controller;

			// Pause, win and lose panels.
			Button pauseButton = UiButton("Button_Pause", canvas.transform);
			GameObject pausePanel = Hidden(Ui("Panel_Pause", canvas.transform));
			UiButton("Button_Resume", pausePanel.transform).onClick.AddListener(pauseMenu.UnPauseGame);
			UiButton("Button_Restart", pausePanel.transform).onClick.AddListener(pauseMenu.RestartLevel);
			UiButton("Button_Menu", pausePanel.transform).onClick.AddListener(pauseMenu.BackToMenu);
			pauseButton.onClick.AddListener(pauseMenu.PauseGame);
			pauseMenu.PauseMenu = pausePanel;

			GameObject winPanel = EndPanel("Panel_Win", canvas.transform, "You beat the ring master!");
			string next = NextScene(bossNumber);
			UiButton("Button_Next", winPanel.transform).onClick.AddListener(() => loading.LoadLevel(next));
			UiButton("Button_Menu", winPanel.transform).onClick.AddListener(pauseMenu.BackToMenu);
			GameObject losePanel = EndPanel("Panel_Lose", canvas.transform, "The ring master got you!");
			UiButton("Button_Restart", losePanel.transform).onClick.AddListener(pauseMenu.RestartLevel);
			UiButton("Button_Menu", losePanel.transform).onClick.AddListener(pauseMenu.BackToMenu);
			handleLevelEnd.winPanel = winPanel;
			handleLevelEnd.losePanel = losePanel;

			// ---- The bunny the boss walks toward ----
			GameObject bunny = Obj("Bunny", 0f, -3.5f);
			bunny.AddComponent<Animator>();
			BunnyFaceAnimationController face = bunny.AddComponent<BunnyFaceAnimationController>();
			face.winSequenceTrigger = "Win";
			face.loseSequenceTrigger = "Lose";
			GameObject bossTarget = Obj("BossTarget", 0f, -3.5f);
			bossTarget.tag = "BossTarget";
			Box(bossTarget, 1f, 1f, true);

			// ---- The barrel: prefab, drop point, trapdoor ----
			GameObject barrel = new GameObject("Barrel");
			barrel.tag = "Barrel";
			barrel.layer = normalBarrel;
			Rigidbody2D barrelBody = barrel.AddComponent<Rigidbody2D>();
			barrelBody.gravityScale = 3f;
			barrel.AddComponent<CircleCollider2D>().isTrigger = true;
			barrel.AddComponent<AudioSource>().clip = GameHost.Build.Sound("sfx_BarrelRoll", 1f);
			barrel.AddComponent<Barrel>();
			BarrelEffect barrelEffect = barrel.AddComponent<BarrelEffect>();
			barrelEffect.effect = GameHost.Build.Obj("BarrelDust", barrel).AddComponent<ParticleSystem>();
			GameHost.Build.Prefab(barrel);

			GameObject barrelDrop = Obj("BarrelDrop", 0f, 6f);
			barrelDrop.AddComponent<Instantiator>().template = barrel.transform;

			GameObject trapDoor = Obj("TrapDoor", 0f, 4.5f);
			Box(trapDoor, 2f, 0.5f, true);
			trapDoor.AddComponent<TempFallBarrel>();

			// ---- The path: down toward the bunny, with a fork; one target per failed round ----
			PathNode node1 = Node("PathNode_1", 0f, 0.5f);
			PathNode node2 = Node("PathNode_2", 0f, -1f);
			PathNode left = Node("PathNode_2L", -1f, -1.75f);
			PathNode right = Node("PathNode_2R", 1f, -1.75f);
			PathNode node3 = Node("PathNode_3", 0f, -2.5f);
			node1.links = new[] { node2 };
			node2.links = new[] { left, right };
			left.links = new[] { node3 };
			right.links = new[] { node3 };

			// ---- The boss ----
			GameObject boss = Obj("bossLvl_RingMaster", BossStart.x, BossStart.y);
			Rigidbody2D bossBody = boss.AddComponent<Rigidbody2D>();
			bossBody.isKinematic = true;
			bossBody.gravityScale = 0f;
			Box(boss, 1.5f, 2f, true);
			boss.AddComponent<AudioSource>().clip = GameHost.Build.Sound("sfx_BossHit", 0.5f);
			Animator bossAnimator = boss.AddComponent<Animator>();
			SimpleDecision decision = boss.AddComponent<SimpleDecision>();
			decision.barrelMask = new LayerMask { value = 1 << normalBarrel };
			PathFollower follower = boss.AddComponent<PathFollower>();
			follower.decisionMaker = decision;
			follower.nextNode = node1;
			follower.speed = 2f;
			BossAnimationController bossAnimation = boss.AddComponent<BossAnimationController>();
			bossAnimation.targetAnimator = bossAnimator;
			bossAnimation.idleTrigger = "isIdle";
			bossAnimation.movementTrigger = "isMovingRight";
			BossContinuations continuations = boss.AddComponent<BossContinuations>();
			continuations.gameController = sequenceObject;
			continuations._shuffleButtons = shuffle;
			DieByBarrels die = boss.AddComponent<DieByBarrels>();
			die.hp = hearts;
			die.heartSprites = heartSprites;
			die.gameState = levelEnd;
			die.mapRef = MapPrefab();
			die.deathAudio = GameHost.Build.Sound("sfx_BossDeath", 1.5f);
			die.whichLevel = bossNumber - 1;
			boss.AddComponent<WinOnTarget>().gameState = levelEnd;

			// ---- The sequence game's own object ----
			sequenceObject.AddComponent<AudioSource>().playOnAwake = false;
			controller.wrongButton = GameHost.Build.Sound("sfx_WrongButton", 0.3f);
			controller.rightButton = GameHost.Build.Sound("sfx_RightButton", 0.3f);
			controller.sequenceComplete = GameHost.Build.Sound("sfx_SequenceComplete", 1f);
			controller.sequenceNotFinished = GameHost.Build.Sound("sfx_SequenceNotFinished", 1f);
			controller._shuffleButtons = shuffle;
			controller.timeToWaitForIntro = IntroTime;
			ModifyControllerSequence modify = sequenceObject.AddComponent<ModifyControllerSequence>();
			modify.localGameController = controller;
			modify.howManyHearts = hearts;
			modify.timePerButton = TimePerButton;
			modify.timePerLevelSubtractor = 1f;
			modify.newSize = new[] { 2 + bossNumber, 3 + bossNumber, 4 + bossNumber };

			SequenceGameContainer container = sequenceObject.AddComponent<SequenceGameContainer>();
			container.margin = 10f;
			container.templates = new Transform[colours.Length];
			for (int i = 0; i < colours.Length; i++)
			{
				GameObject indicator = Ui("Indicator_" + colours[i]);
				((RectTransform)indicator.transform).sizeDelta = new Vector2(60f, 60f);
				indicator.AddComponent<Image>();
				indicator.AddComponent<UIFadeAndDie>();
				container.templates[i] = GameHost.Build.Prefab(indicator).transform;
			}

			SequenceGameTextController text = sequenceObject.AddComponent<SequenceGameTextController>();
			text.levelCompleteObject = completePopup;
			text.levelFailedObject = failedPopup;
			text.imageShade = shade;
			text.showTime = 1f;
			text.isUsingBarrelButton = barrelButton;

			SequenceGameLevelController level = sequenceObject.AddComponent<SequenceGameLevelController>();
			level.boss = follower;
			level.bunny = bunny;
			level.targets = new[] { node1, node2, node3 };
			level.barrelDrop = barrelDrop;
			level.controller = controller;
			level._shuffleButtons = shuffle;
			level._showBarrelButton = showBarrel;
			level.isUsingBarrelButton = barrelButton;
			barrelButtonObject.onClick.AddListener(level.OnBarrelDrop);

			ButtonHighlighter highlighter = sequenceObject.AddComponent<ButtonHighlighter>();
			highlighter.blueButton = colourButtons[0];
			highlighter.greenButton = colourButtons[1];
			highlighter.redButton = colourButtons[2];
			highlighter.yellowButton = colourButtons[3];
			sequenceObject.AddComponent<ButtonPopStopper>().buttonContainer = buttons;
		}

		// ---- Parts ----

		/// <summary>The world map's manager, a prefab: DieByBarrels only sets its (static) count.</summary>
		static MapMovementManager MapPrefab()
		{
			GameObject map = GameHost.Build.Obj("MapMovementManager");
			map.AddComponent<MapMovementManager>().IGNORE = true;
			GameHost.Build.Prefab(map);
			return map.GetComponent<MapMovementManager>();
		}

		static GameObject EndPanel(string name, Transform canvas, string title)
		{
			GameObject panel = Hidden(Ui(name, canvas));
			panel.AddComponent<Image>();
			Animation anim = GameHost.Build.Clip(panel, "anim_WinScreenBoss", 1f);
			anim.AddPlaceholderClip("anim_WinScreen", 1f);
			panel.AddComponent<WinScreenBGFadeIn>().fadeTime = 1f;
			UiText("Title", panel.transform, title);
			return panel;
		}

		static PathNode Node(string name, float x, float y)
		{
			return Obj(name, x, y).AddComponent<PathNode>();
		}

	}
}

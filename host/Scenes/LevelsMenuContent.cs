// The levels menu itself (LevelsMenuContent.Build, called by the Scene__LevelsMenu setup): the
// level, boss and mini game buttons LevelButtonManager makes from its three templates into the five
// panels; the scroll view with its snap (HorizontalScrollSnap, swiped through the host's drag),
// opening page (LevelMenuPosition) and the two layouts ScrollMenuStateManager switches between;
// LevelTxParallax; the stats ribbon with the world and global scores (LevelsMenuScores), the bunny
// bank (BunnyBankTextUpdater) and the coins (CurrencyUI); the new mini game notice (MGPopUp) and the
// swipe hint (ActionTutorial, "canShowMgPopup"); UIManager's mini game buttons; the settings panel.
//
// World sizes follow the build list: 13, 15, 17 and 19 levels, the last of each a boss (13, 28, 45,
// 64), then the 9 mini games (65 to 73), as WorldLevelManager.myLevelSizes counts them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
	public static class LevelsMenuContent
	{
		public static readonly int[] WorldSizes = { 13, 15, 17, 19, BuildList.MiniGameCount };
		public const float PageWidth = 1280f;
		public const float PreLayoutPage = -862.25f;	// ScrollMenuStateManager's second stop, circus only
		public const float PostLayoutPage = 60f;		// the same, circus and town
		public const float MiniGamesPage = -4f * PageWidth;	// LevelMenuPosition's first stop

		public static void Build(GameObject canvas, UIManager uiManager)
		{
			GameObject keysObject = GameHost.Build.Obj("LevelPlayerPrefsStrings");
			LevelPlayerPrefsStrings keys = keysObject.AddComponent<LevelPlayerPrefsStrings>();
			keys.playerPrefsLevelStrings = LevelScene.ScoreKeys();

			// ---- The stats ribbon: scores, tolls, bank and coins ----
			GameObject stats = Ui("Panel_StatsBox", canvas);
			GameHost.Build.Clip(stats, "anim_LevelMenuRibbonGoingUp", 0.5f);
			GameHost.Build.Clip(stats, "anim_LevelMenuRibbonGoingDown", 0.5f);
			LevelsMenuScores scores = GameHost.Build.Add<LevelsMenuScores>(GameHost.Build.Obj("LevelsMenuScores", stats));
			scores.myLevelPlayerPrefsStrings = keys;
			scores.timeToFillGlobalBar = 2f;
			scores.circusHappyMeter = Meter("CircusMeter_Pre", stats);
			scores.circusHappyMeterText = GameHost.Build.Text("txtCircusScore_Pre", stats, "0");
			scores.cityHappyMeter = Meter("CityMeter", stats);
			scores.forestHappyMeter = Meter("ForestMeter", stats);
			scores.happyFarmHappyMeter = Meter("FarmMeter", stats);
			scores.myGlobalGameScoreBar = Meter("GlobalScoreBar", stats);
			scores.txtGlobalGameScore = GameHost.Build.Text("txtGlobalScore", stats, "0");
			scores.txtGlobalBunnyLostToll = GameHost.Build.Text("txtBunniesLost", stats, "0");
			scores.txtGlobalBunnySavedToll = GameHost.Build.Text("txtBunniesSaved", stats, "0");
			scores.bunniesKilled = new Text[0];
			scores.bunnieSaved = new Text[0];
			Image circusPost = Meter("CircusMeter_Post", stats);
			Text circusPostText = GameHost.Build.Text("txtCircusScore_Post", stats, "0");

			BunnyBankTextUpdater bank = GameHost.Build.Add<BunnyBankTextUpdater>(GameHost.Build.Obj("BunnyBank", stats));
			bank.bunniesCount = GameHost.Build.Text("txtBunnyBank", bank.gameObject, "0");
			CurrencyUI coins = GameHost.Build.Add<CurrencyUI>(GameHost.Build.Obj("Coins", stats));
			coins.coinsText = GameHost.Build.Text("txtCoins", coins.gameObject, "0");

			// Played when a bunny is added to the bank (BunnyBankTextUpdater finds it by name).
			GameObject bunnySounds = GameHost.Build.Obj("BunnyAddedSounds");
			AudioSource bunnySource = bunnySounds.AddComponent<AudioSource>();
			bunnySource.playOnAwake = false;
			bunnySource.clip = GameHost.Build.Sound("sfx_BunnyAdded", 0.3f);
			bunnySounds.AddComponent<SetSoundVolume>();

			// ---- The scroll view: two backdrops, five panels ----
			GameObject scrollView = Ui("ScrollView", canvas);
			((RectTransform)scrollView.transform).sizeDelta = new Vector2(PageWidth, 720f);
			ScrollRect scrollRect = scrollView.AddComponent<ScrollRect>();
			scrollRect.vertical = false;
			HorizontalScrollSnap snap = scrollView.AddComponent<HorizontalScrollSnap>();
			snap.scrollRect = scrollRect;
			snap.direction = SnapDirection.Horizontal;
			snap.speed = 2f;
			snap.swipeThreshold = 4f;
			LevelMenuPosition position = scrollView.AddComponent<LevelMenuPosition>();
			position.scrollPositions = new[] { MiniGamesPage, 0f };
			position.scrollRect = scrollRect;
			position.speed = 0.05f;

			RectTransform circusBackDrop = (RectTransform)Ui("CircusBackDrop", scrollView).transform;
			circusBackDrop.sizeDelta = new Vector2(2f * PageWidth, 720f);
			RectTransform allBackDrop = (RectTransform)Ui("CircusAndTownBackDrop", scrollView).transform;
			allBackDrop.sizeDelta = new Vector2(5f * PageWidth, 720f);
			string[] panelNames = { "Panel_Circus", "Panel_City", "Panel_Forest", "Panel_Farm", "Panel_MiniGames" };
			GameObject[] panels = new GameObject[panelNames.Length];
			GridLayoutGroup[] grids = new GridLayoutGroup[panelNames.Length];
			for (int i = 0; i < panels.Length; i++)
			{
				panels[i] = Ui(panelNames[i], scrollView);
				grids[i] = panels[i].AddComponent<GridLayoutGroup>();
			}

			// The swipe hint shown once after the first portal (canShowMgPopup), closed by a snap.
			GameObject hint = GameHost.Build.Obj("SwipeTutorial", canvas);
			ActionTutorial tutorial = hint.AddComponent<ActionTutorial>();
			tutorial.panel = GameHost.Build.Hidden(Ui("Panel_SwipeHint", hint));
			GameHost.Build.Text("txtSwipeHint", tutorial.panel, "Swipe to find the mini games");
			snap.actionTutorial = tutorial;

			LevelTxParallax parallax = GameHost.Build.Add<LevelTxParallax>(Ui("LevelTx", canvas));
			parallax.setSwipeInfuence = 1f;
			parallax.friction = 0.9f;
			parallax.parallaxSensitivity = 0.05f;

			// ---- The state (layout) and the buttons ----
			ScrollMenuStateManager state = GameHost.Build.Add<ScrollMenuStateManager>(GameHost.Build.Obj("ScrollMenuStateManager", canvas));
			state.mainScroll = scrollRect;
			state.mainScrollSnap = snap;
			state.mainScrollPos = position;
			state.menuScores = scores;
			state.levelObjParent = new System.Collections.Generic.List<GameObject> { panels[0] };
			state.indexOfBossLevel = WorldSizes[0] - 1;
			state.circusBackDrop = circusBackDrop;
			state.scoreFillPre = scores.circusHappyMeter;
			state.scoreTextPre = scores.circusHappyMeterText;
			state.CircusAndTownBackDrop = allBackDrop;
			state.scoreFillPost = circusPost;
			state.scoreTextPost = circusPostText;
			state.onSetStateDone.AddListener(scores.CheckAllScore);

			LevelButtonManager buttons = GameHost.Build.Add<LevelButtonManager>(GameHost.Build.Obj("LevelButtonManager", canvas));
			buttons.myLevelButton = LevelButtonPrefab("LevelMenuUIButton", false, keys);
			buttons.myBossLevelButton = LevelButtonPrefab("LevelMenuUIBossButton", false, keys);
			buttons.myMGLevelButton = LevelButtonPrefab("LevelMenuUIMGButton", true, keys);
			buttons.levelPanels = panels;
			buttons.levelPanelsGrid = grids;
			buttons.myLevelSizes = (int[])WorldSizes.Clone();
			buttons.panelGridCellSizeX = 120f;
			buttons.panelGridCellSizeY = 120f;
			buttons.panelGridSapcingX = 20f;
			buttons.panelGridSapcingY = 20f;
			buttons.panelGridConstraintCount = 5;
			buttons.menuState = state;

			// ---- The new mini game notice, UIManager's mini game buttons ----
			GameObject popUpObject = GameHost.Build.Obj("MGPopUp", canvas);
			MGPopUp popUp = popUpObject.AddComponent<MGPopUp>();
			popUp.myPopUpMiniGameNotice = GameHost.Build.Hidden(Ui("Panel_NewMiniGame", popUpObject));
			string[] names = { WorldLevelManager.MG01Name, WorldLevelManager.MG02Name, WorldLevelManager.MG03Name, WorldLevelManager.MG04Name,
				WorldLevelManager.MG05Name, WorldLevelManager.MG06Name, WorldLevelManager.MG07Name };
			popUp.myMGNames = new GameObject[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				popUp.myMGNames[i] = GameHost.Build.Hidden(GameHost.Build.Text("txtNewMiniGame_0" + (i + 1), popUpObject, names[i]).gameObject);
			}

			GameObject shortcuts = Ui("MiniGameButtons", canvas);
			UnityAction[] miniGames = { uiManager.cr_MG01, uiManager.cr_MG02, uiManager.cr_MG03, uiManager.cr_MG04, uiManager.cr_MG05,
				uiManager.cr_MG06, uiManager.cr_MG07, uiManager.cr_MG08, uiManager.cr_MG09 };
			for (int i = 0; i < miniGames.Length; i++)
			{
				GameHost.Build.Button("btn_MG0" + (i + 1), shortcuts, miniGames[i]);
			}

			SettingsPanel.Build(canvas, false, stats);
		}

		/// <summary>A level button template: the number and happy meter, or a mini game's icon.</summary>
		static Transform LevelButtonPrefab(string name, bool miniGame, LevelPlayerPrefsStrings keys)
		{
			GameObject go = Ui(name);
			go.AddComponent<Image>().sprite = new Sprite();
			LevelButton level = go.AddComponent<LevelButton>();
			level.isMGButton = miniGame;
			level.myLevelPlayerPrefsStrings = keys;
			if (miniGame)
			{
				level.miniGameIcon = Ui("MiniGameIcon", go).AddComponent<Image>();
				level.miniGameIcons = new Sprite[BuildList.MiniGameCount];
				for (int i = 0; i < level.miniGameIcons.Length; i++)
				{
					level.miniGameIcons[i] = new Sprite();
				}
			}
			else
			{
				level.myButtonNumber = GameHost.Build.Text("txtNumber", go, "");
				level.happyMeter = Meter("HappyMeter", go);
			}
			Button button = go.AddComponent<Button>();
			button.onClick.AddListener(level.NewOnClickFunc);
			button.onClick.AddListener(level.StartLevel);
			return GameHost.Build.Prefab(go).transform;
		}

		static Image Meter(string name, GameObject parent)
		{
			Image image = Ui(name, parent).AddComponent<Image>();
			image.sprite = new Sprite();
			image.fillAmount = 0f;
			return image;
		}

	}
}

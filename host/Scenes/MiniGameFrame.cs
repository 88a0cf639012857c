// What every mini-game scene holds around its own game ("Mini games, part 1", opening paragraph):
// the camera with its music, the score keys (LevelPlayerPrefsStrings, long enough for every build
// index), the LevelRecordingManager the game managers find, the tutorial intro panel
// (UIManager_TutorialIntro finds "Panel_TutorialIntro"; its play button starts TutorialMGFadeOut,
// which sends messageString to the game manager), the end screen (WinScreenBGFadeIn, its clips, the
// score, the best score panels, the coins row whose third child is the coin, CrowdReaction with its
// poses), and the pause menu (UIManager_PauseMenu with a LoadingManager beside it, for its
// "LoadLevel" message).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameHost
{
	public sealed class MiniGameFrame
	{
		public LevelPlayerPrefsStrings PrefsStrings;
		public GameObject WinScreen;
		public Text WinScore;
		public GameObject TxtNewHighScore;
		public GameObject HighScore;
		public Text TxtHighScore;
		public Text TxtCoins;
		public CrowdReaction Crowd;
		public UIManager_PauseMenu PauseMenu;
		public TutorialMGFadeOut TutorialFade;

		/// <summary>
		/// The frame around gameManager (made first by the scene): the tutorial says tutorialText and,
		/// once its play button is tapped (with any extra hooks), sends message to gameManager. The
		/// crowd boos below small and cheers loudest from big.
		/// </summary>
		public static MiniGameFrame Build(GameObject gameManager, string tutorialText, string message, int small, int medium, int big, params UnityAction[] playHooks)
		{
			MiniGameFrame f = new MiniGameFrame();
			Camera camera = Prefabs.MainCamera(true);
			camera.transform.position = new Vector3(0f, 0f, -10f);

			GameObject data = GameHost.Build.Obj("LevelData");
			f.PrefsStrings = GameHost.Build.Add<LevelPlayerPrefsStrings>(data);
			f.PrefsStrings.playerPrefsLevelStrings = LevelScene.ScoreKeys();
			GameHost.Build.Add<LevelRecordingManager>(data);

			GameObject canvas = GameHost.Build.Obj("Canvas");

			// ---- Tutorial intro ----
			UIManager_TutorialIntro intro = GameHost.Build.Add<UIManager_TutorialIntro>(GameHost.Build.Obj("UIManager_TutorialIntro", canvas));
			GameObject panel = GameHost.Build.Obj("Panel_TutorialIntro", canvas);
			GameHost.Build.Text("txtTutorial", panel, tutorialText);
			GameObject fade = GameHost.Build.Obj("Img_TutorialFade", canvas);
			GameHost.Build.Add<Image>(fade).sprite = new Sprite();
			f.TutorialFade = GameHost.Build.Add<TutorialMGFadeOut>(fade);
			f.TutorialFade.fadeTime = 0.5f;
			f.TutorialFade.messageString = message;
			f.TutorialFade.myMGGameManager = gameManager;
			Button play = GameHost.Build.Button("btn_TutorialPlay", panel, f.TutorialFade.StartFadeEffect, intro.HideTutorialIntro);
			foreach (UnityAction hook in playHooks)
			{
				play.onClick.AddListener(hook);
			}

			// ---- End screen ----
			f.WinScreen = GameHost.Build.Hidden(GameHost.Build.Obj("WinScreen", canvas));
			GameHost.Build.Add<Image>(f.WinScreen).sprite = new Sprite();
			WinScreenBGFadeIn winFade = GameHost.Build.Add<WinScreenBGFadeIn>(f.WinScreen);
			winFade.fadeTime = 1f;
			winFade.isMiniGame = true;
			GameHost.Build.Clip(f.WinScreen, "anim_WinScreenMG", 1f);
			GameHost.Build.Clip(f.WinScreen, "anim_WinScreen", 1f);
			f.WinScore = GameHost.Build.Text("txtScore", f.WinScreen, "0");
			f.TxtNewHighScore = GameHost.Build.Hidden(GameHost.Build.Obj("txtNewHighScore", f.WinScreen));
			GameHost.Build.Add<Text>(f.TxtNewHighScore).text = "New high score!";
			f.HighScore = GameHost.Build.Hidden(GameHost.Build.Obj("HighScore", f.WinScreen));
			f.TxtHighScore = GameHost.Build.Text("txtHighScore", f.WinScreen, "0");
			GameObject coins = GameHost.Build.Obj("Coins", f.WinScreen);
			GameHost.Build.Add<Image>(GameHost.Build.Obj("Img_CoinsBG", coins)).sprite = new Sprite();
			f.TxtCoins = GameHost.Build.Text("txtCoinsCurrency", coins, "0");
			GameHost.Build.Add<Image>(GameHost.Build.Obj("Img_Coin", coins)).sprite = new Sprite();

			GameObject crowd = GameHost.Build.Obj("CrowdReaction", f.WinScreen);
			GameHost.Build.Add<AudioSource>(crowd).playOnAwake = false;
			f.Crowd = GameHost.Build.Add<CrowdReaction>(crowd);
			f.Crowd.crowdBoo = GameHost.Build.Sound("crowd_Boo", 2f);
			f.Crowd.crowdSmallApplause = GameHost.Build.Sound("crowd_SmallApplause", 2f);
			f.Crowd.crowdMediumApplause = GameHost.Build.Sound("crowd_MediumApplause", 2f);
			f.Crowd.crowdBigApplause = GameHost.Build.Sound("crowd_BigApplause", 2f);
			f.Crowd.miniSmallCrownPoints = small;
			f.Crowd.miniMediumCrownPoints = medium;
			f.Crowd.miniBigCrownPoints = big;
			f.Crowd.bunnyLowScoreImage = Pose("Bunny_LowScore", crowd);
			f.Crowd.bunnyStandardScoreImage = Pose("Bunny_StandardScore", crowd);
			f.Crowd.bunnyHighScoreImage = Pose("Bunny_HighScore", crowd);
			f.Crowd.ribbonLowScoreImage = Pose("Ribbon_LowScore", crowd);
			f.Crowd.ribbonStandardScoreImage = Pose("Ribbon_StandardScore", crowd);
			f.Crowd.ribbonHighScoreImage = Pose("Ribbon_HighScore", crowd);

			// ---- Pause menu (its LoadingManager takes the "LoadLevel" message) ----
			GameObject ui = GameHost.Build.Obj("UIManager_PauseMenu", canvas);
			f.PauseMenu = GameHost.Build.Add<UIManager_PauseMenu>(ui);
			f.PauseMenu.isMiniGame = true;
			Prefabs.AddLoadingManager(ui);
			f.PauseMenu.PauseMenu = GameHost.Build.Hidden(GameHost.Build.Obj("Panel_PauseMenu", canvas));
			GameHost.Build.Button("btn_Pause", canvas, f.PauseMenu.PauseGame);
			GameHost.Build.Button("btn_Resume", f.PauseMenu.PauseMenu, f.PauseMenu.UnPauseGame);
			GameHost.Build.Button("btn_Restart", f.PauseMenu.PauseMenu, f.PauseMenu.RestartLevel);
			GameHost.Build.Button("btn_Menu", f.PauseMenu.PauseMenu, f.PauseMenu.BackToMenu);
			// The end screen's way on: back to the level whose portal led here, else the levels menu.
			GameHost.Build.Button("btn_ResumeLevel", f.WinScreen, f.PauseMenu.ResumeGameLvl);
			return f;
		}

		static GameObject Pose(string name, GameObject parent)
		{
			GameObject go = GameHost.Build.Hidden(GameHost.Build.Obj(name, parent));
			GameHost.Build.Add<Image>(go).sprite = new Sprite();
			return go;
		}
	}
}

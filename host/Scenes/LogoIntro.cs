// Scene__LogoIntro (build index 0): the logo, then the start menu in the same scene.
// The logo's GameIntro (isStartMenu false) waits its clip's length and has IntroStartSceneSwitch
// turn on the start menu object (introScene), where the second GameIntro (isStartMenu true) plays
// the story camera on a first launch, or the idle menu and the social login on a later one.
// "Tap to start" leads to the hat intro, whose animation events end in GoToNextScene, which asks
// the UIManager's object (with its LoadingManager) to load the levels menu.
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
	public static partial class Scenes
	{
		public const float LogoLength = 4f;		// the logo clip (GameIntro.myLogoIntro)
		public const float StoryLength = 12f;	// the story camera clip (GameIntro.myGameIntro)
		public const float HatIntroLength = 5f;	// GameHatIntro's clip, ending in GoToNextScene

		public static void LogoIntro()
		{
			Persistent.Ensure();

			// The camera: story and idle clips (EnableCollider at the story's end unlocks the
			// menu), the speed-up of the story, and the scene's MusicSpawner.
			Camera cam = Prefabs.MainCamera(true, true);
			GameObject camera = cam.gameObject;
			Animation cameraAnim = Build.Clip(camera, "anim_Cam_Story", StoryLength, (StoryLength - 0.05f, "EnableCollider"));
			Build.Clip(camera, "anim_Cam_StoryMenuIdle", 4f);
			SpeedUpIntro speedUpIntro = Build.Add<SpeedUpIntro>(camera);
			speedUpIntro.animationName = "anim_Cam_Story";
			speedUpIntro.speed = 4f;
			EnableCollision enableCollision = Build.Add<EnableCollision>(camera);

			// The logo.
			GameObject logo = Build.Obj("LogoIntro");
			Animation logoAnim = Build.Clip(logo, "anim_LogoIntro", LogoLength);
			logoAnim.playAutomatically = true;
			GameIntro logoIntro = Build.Add<GameIntro>(logo);
			logoIntro.isStartMenu = false;
			logoIntro.myLogoIntro = logoAnim.clip;
			IntroStartSceneSwitch sceneSwitch = Build.Add<IntroStartSceneSwitch>(logo);

			// The start menu, off until the logo is done.
			GameObject menu = Build.Hidden(Build.Obj("StartMenu"));
			sceneSwitch.introScene = menu;
			sceneSwitch.startMenuScene = menu;

			GameObject uiManagerObject = Build.Obj("UIManager", menu);
			UIManager uiManager = Build.Add<UIManager>(uiManagerObject);
			uiManager.storylvl = "Scene__Story";
			uiManager.lvlMenu = "Scene__LevelsMenu";
			Prefabs.AddLoadingManager(uiManagerObject);

			GameObject introObject = Build.Obj("GameIntro", menu);
			GameIntro intro = Build.Add<GameIntro>(introObject);
			BoxCollider2D introCollider = Build.Add<BoxCollider2D>(introObject);
			introCollider.size = new Vector2(10f, 18f);
			intro.isStartMenu = true;
			intro.myUIManager = uiManager;
			intro.myGameIntro = cameraAnim.clip;
			intro.myLogoIntro = logoAnim.clip;
			intro.myCamera = camera;
			intro.yGameIntro = intro;
			intro.introScene = menu;
			intro.startMenuScene = menu;
			enableCollision.myCollider = introCollider;
			enableCollision.myGameIntro = intro;

			intro.gameLogo = Build.Obj("GameLogo", menu);
			Build.Clip(intro.gameLogo, "anim_Start_GameLogoGoesUp", 1f);
			Build.Add<Image>(intro.gameLogo).sprite = new Sprite();

			Text tapText = Build.Text("txtTapToStart", menu, "Tap to start");
			intro.txtTapToStart = tapText.gameObject;
			Build.Clip(intro.txtTapToStart, "anim_TapToStart", 1f);
			Build.Clip(intro.txtTapToStart, "anim_TapToStartReverse", 0.75f);

			intro.StartButtonParent = Build.Obj("StartButtonParent", menu);
			intro.tapToStartButton = Build.Button("btn_TapToStart", intro.StartButtonParent, intro.TriggerIntroEnd).gameObject;

			// Speeds up the story camera (and shows the logo and start button at once); once the
			// intro was tapped, it speeds up the game (the hat intro).
			Button speedUp = Build.Button("btn_SpeedUp", menu);
			SpeedUpSequence speedUpSequence = Build.Add<SpeedUpSequence>(speedUp.gameObject);
			speedUpSequence.myGameIntro = intro;
			speedUpSequence.speed = 3f;
			speedUp.onClick.AddListener(speedUpIntro.SpeedUp);
			speedUp.onClick.AddListener(intro.SpeedUp);
			speedUp.onClick.AddListener(speedUpSequence.SpeedUpGame);
			intro.myCaemraSpeedUpButton = speedUp.gameObject;

			intro.myRainbows = Build.Hidden(Build.Obj("Rainbows", menu));
			intro.loadingPanel = Build.Obj("LoadingPanel", menu);
			Build.Text("txtSigningIn", intro.loadingPanel, "Loading...");

			// The hat intro: its clip's events are its public steps.
			GameObject hat = Build.Obj("GameHatIntro", menu);
			GameHatIntro hatIntro = Build.Add<GameHatIntro>(hat);
			Build.Clip(hat, "anim_GameHatIntro", HatIntroLength,
				(1f, "StartBunnyGlowEffect"), (2f, "StartPanelWhiteScreen"), (2.5f, "StartHideMainBunny"),
				(3f, "StartBunnyOrb"), (HatIntroLength - 0.05f, "GoToNextScene"));
			hatIntro.bunnyGlowEffect = Build.Hidden(Build.Obj("BunnyGlowEffect", hat));
			hatIntro.panelWhiteScreen = Build.Hidden(Build.Obj("PanelWhiteScreen", hat));
			hatIntro.bunnyOrb = Build.Hidden(Build.Obj("BunnyOrb", hat));
			hatIntro.mainBunny = Build.Obj("MainBunny", hat);
			Build.Add<SpriteRenderer>(hatIntro.mainBunny).sprite = new Sprite();
			Build.Obj("HHTrailRenderer", hat);
			Build.Obj("Panel_HH_Intro", hat);
			intro.myGameHatIntro = hatIntro;

			SettingsPanel.Build(menu, true, null);
			StoryAndEnding.AgePanel(menu, uiManager);
		}
	}
}

// The scenes around the levels: the story (Scene__Story), the world map between worlds
// (Scene_EnvTransition_01..03), the end result (Scene_EndGameResult_01), the three ending cutscenes
// (Scene_EndingCutscene_01..03) and the end credits (Scene_EndCredits_01); and the age panel of the
// start menu, whose button leads to the story (UIManager.AgeRangeToStory).
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
	public static class StoryAndEnding
	{
		public const float StoryLength = 30f;		// the story clip; its last event is FinishMoive
		public const float SkipWindow = 1.5f;		// MovieSkipOnTap's second tap window
		public const float MapTravelTime = 2f;		// the bunny's hop from one world to the next
		public const float CutsceneLength = 20f;	// each ending cutscene, then the credits
		public const float CreditsLength = 30f;		// the credits, then the levels menu
		public static readonly string[] MapWorlds = { "Circus", "City", "Forest", "Farm" };

		/// <summary>The first level of the world after boss number n (1 to 3): 14, 29, 46.</summary>
		public static int FirstLevelAfterBoss(int bossNumber)
		{
			return BuildList.BossLevels[bossNumber - 1] + 1;
		}

		// ---- The start menu's age panel ----

		/// <summary>
		/// The age panel (AgeRange, found by name by UIManager.AgeRangeToStory): its age buttons save
		/// the range, OK scales it down and loads the story. It is saved inactive: no script opens it.
		/// </summary>
		public static GameObject AgePanel(GameObject parent, UIManager uiManager)
		{
			GameObject panel = Ui("AgeRange", parent);
			AgeRange ages = panel.AddComponent<AgeRange>();
			Build.Clip(panel, "anim_AgeRangeScaleDown", 0.75f);
			ages.textDescription = Build.Text("txtAgeRange", panel, "How old are you?").gameObject;
			int[][] ranges = { new[] { 3, 5 }, new[] { 6, 8 }, new[] { 9, 12 }, new[] { 13, 99 } };
			ages.myButtons = new GameObject[ranges.Length];
			foreach (int[] range in ranges)
			{
				int from = range[0], to = range[1];
				Button b = Build.Button("btn_Age_" + from + "_" + to, panel, () => ages.SaveStartAgeRange(from), () => ages.SaveFinishAgeRange(to));
				ages.myButtons[System.Array.IndexOf(ranges, range)] = b.gameObject;
			}
			Build.Button("btn_AgeRangeOK", panel, uiManager.AgeRangeToStory);
			return Build.Hidden(panel);
		}

		// ---- Scene__Story ----

		/// <summary>
		/// The story plays (its clip ends in FinalMovieScene.FinishMoive); a first tap shows the skip
		/// prompt, a second within the window skips (MovieSkipOnTap).
		/// </summary>
		public static void Story()
		{
			Persistent.Ensure();
			Prefabs.MainCamera(true);
			GameObject canvas = Ui("Canvas_Story");

			GameObject story = Build.Obj("Story");
			story.AddComponent<Animator>();
			AudioSource audio = story.AddComponent<AudioSource>();
			audio.clip = Build.Sound("sfx_StoryVoice", StoryLength);
			FinalMovieScene movie = story.AddComponent<FinalMovieScene>();
			movie._audio = audio;
			movie._otherCanvas = canvas;
			Animation clip = Build.Clip(story, "anim_Story", StoryLength, (StoryLength - 0.05f, "FinishMoive"));
			clip.playAutomatically = true;

			MovieSkipOnTap skip = Build.Obj("MovieSkipOnTap", canvas).AddComponent<MovieSkipOnTap>();
			skip.skipText = Build.Text("txtSkip", canvas, "Tap again to skip");
			skip.tweenLocation = (RectTransform)Ui("SkipShown", canvas).transform;
			skip.tweenLocation.anchoredPosition = new Vector2(0f, -300f);
			skip.hideLocation = (RectTransform)Ui("SkipHidden", canvas).transform;
			skip.hideLocation.anchoredPosition = new Vector2(0f, -450f);
			skip.skipText.rectTransform.anchoredPosition = skip.hideLocation.anchoredPosition;
			skip.secondTapWindow = SkipWindow;
			skip.finalSceneScript = movie;
		}

		// ---- Scene_EnvTransition_01..03: the world map ----

		/// <summary>
		/// The map after boss number n: the bunny appears at the world MapMovementManager's count says
		/// (set by the boss's DieByBarrels), hops to the next, and NextEnvironmentTrigger sends the
		/// disabled GameState (only its LoadingManager works here) "LoadLevel" with the next world's
		/// first level.
		/// </summary>
		public static void EnvTransition(int n)
		{
			Persistent.Ensure();
			Prefabs.MainCamera(true);

			GameObject template = Build.Obj("PersistentLevelDataTemplate");
			template.AddComponent<PersistentLevelData>().bunnyKillers = new System.Collections.Generic.List<string>();
			Engine.Prefab(template);
			GameObject gameStateObject = Build.Obj("GameState");
			GameState gameState = gameStateObject.AddComponent<GameState>();
			gameState.isPlatformer = true;
			gameState.persistentLevelDataTemplate = template.transform;
			gameState.enabled = false;
			Prefabs.AddLoadingManager(gameStateObject);

			GameObject canvas = Ui("Canvas_Map");
			MapIdleManager idle = Build.Obj("MapIdleManager", canvas).AddComponent<MapIdleManager>();
			MapMovementManager map = Build.Obj("MapMovementManager", canvas).AddComponent<MapMovementManager>();
			idle.movementRef = map;
			idle.focusLerpSpeed = 1f;
			Image[] places = new Image[4], masks = new Image[4], backs = new Image[4];
			for (int i = 0; i < 4; i++)
			{
				masks[i] = Picture(MapWorlds[i] + "Mask", canvas, -450f + 300f * i, 0f);
				((RectTransform)masks[i].transform).sizeDelta = new Vector2(350f, 350f);
				backs[i] = Picture(MapWorlds[i] + "Bg", masks[i].gameObject, 0f, 0f);
				places[i] = Picture(MapWorlds[i], masks[i].gameObject, 0f, 0f);
			}
			idle.circus = places[0]; idle.city = places[1]; idle.forest = places[2]; idle.farm = places[3];
			idle.circusMask = masks[0]; idle.cityMask = masks[1]; idle.forestMask = masks[2]; idle.farmMask = masks[3];
			idle.circBg = backs[0]; idle.citBg = backs[1]; idle.forBg = backs[2]; idle.faBg = backs[3];
			map.localIdleRef = idle;
			map.circus = places[0]; map.city = places[1]; map.forest = places[2]; map.farm = places[3];
			map.ringmaster = Picture("Ringmaster", canvas, -600f, 200f);

			map.bunny = Picture("Bunny", canvas, 0f, 0f);
			GameObject bunnySprite = Build.Obj("BunnySprite", map.bunny.gameObject);
			bunnySprite.AddComponent<Animator>();
			bunnySprite.AddComponent<SpriteRenderer>().sprite = new Sprite();
			bunnySprite.AddComponent<TintFlash>();
			map.eye1 = Build.Obj("Eye1", bunnySprite);
			map.eye2 = Build.Hidden(Build.Obj("Eye2", bunnySprite));
			map.eye3 = Build.Hidden(Build.Obj("Eye3", bunnySprite));
			map.bunnyHealing = Build.Obj("BunnyHealing", canvas).AddComponent<ParticleSystem>();
			map.PlayBunnyHealEffect = true;
			map.positionalOffset = 60f;
			map.travelTime = MapTravelTime;
			map.hopRotationTime = 0.25f;
			map.hopRotationAmmount = 10f;

			GameObject trigger = Build.Obj("NextEnvironmentTrigger", canvas);
			map.nextScene = trigger.AddComponent<NextEnvironmentTrigger>();
			map.nextScene.nextEnvLevelName = BuildList.LevelName(FirstLevelAfterBoss(n));
			map.nextScene.likeFollowPanel = Build.Hidden(Ui("Panel_LikeFollow", canvas));
		}

		// ---- The end ----

		/// <summary>
		/// After the last boss: the overall score, the tolls and the bunny bank (LevelsMenuScores);
		/// Continue picks the ending by the global score (LoadThisLevel.LoadTheEndingLevel).
		/// </summary>
		public static void EndGameResult()
		{
			Persistent.Ensure();
			Prefabs.MainCamera(true);
			Prefabs.AddLoadingManager(Build.Obj("LoadingManager"));
			LevelPlayerPrefsStrings keys = Build.Obj("LevelPlayerPrefsStrings").AddComponent<LevelPlayerPrefsStrings>();
			keys.playerPrefsLevelStrings = LevelScene.ScoreKeys();

			GameObject canvas = Ui("Canvas_EndResult");
			LevelsMenuScores scores = Build.Obj("EndGameScores", canvas).AddComponent<LevelsMenuScores>();
			scores.myLevelPlayerPrefsStrings = keys;
			scores.timeToFillGlobalBar = 2f;
			scores.circusHappyMeter = Picture("CircusMeter", canvas, 0f, 0f);
			scores.circusHappyMeterText = Build.Text("txtCircusScore", canvas, "0");
			scores.cityHappyMeter = Picture("CityMeter", canvas, 0f, 0f);
			scores.forestHappyMeter = Picture("ForestMeter", canvas, 0f, 0f);
			scores.happyFarmHappyMeter = Picture("FarmMeter", canvas, 0f, 0f);
			scores.myGlobalGameScoreBar = Picture("GlobalScoreBar", canvas, 0f, 0f);
			scores.txtGlobalGameScore = Build.Text("txtGlobalScore", canvas, "0");
			scores.txtGlobalBunnyLostToll = Build.Text("txtBunniesLost", canvas, "0");
			scores.txtGlobalBunnySavedToll = Build.Text("txtBunniesSaved", canvas, "0");
			scores.isTransitionLevel = true;
			scores.bunniesKilled = new[] { Build.Text("txtStatsLost", canvas, "0") };
			scores.bunnieSaved = new[] { Build.Text("txtStatsSaved", canvas, "0") };
			scores.txtTotalBunnyBankCount = Build.Text("txtBunnyBank", canvas, "0");

			LoadThisLevel next = Build.Obj("LoadThisLevel", canvas).AddComponent<LoadThisLevel>();
			next.myOverAllScores = scores;
			Build.Button("btn_Continue", canvas, next.LoadTheEndingLevel);
		}

		/// <summary>
		/// Ending n (1 to 3): the cutscene clip, the music taken into the cutscene and faded two
		/// seconds before its end (EndingGrabnReleaseMusic), then the credits (LoadThisLevel's timer).
		/// </summary>
		public static void EndingCutscene(int n)
		{
			Persistent.Ensure();
			Prefabs.MainCamera(true);
			Prefabs.AddLoadingManager(Build.Obj("LoadingManager"));
			GameObject cutscene = Build.Obj("EndingCutscene_0" + n);
			Animation anim = Build.Clip(cutscene, "anim_EndingCutscene_0" + n, CutsceneLength);
			anim.playAutomatically = true;
			cutscene.AddComponent<EndingGrabnReleaseMusic>().myAnimation = anim.clip;
			LoadThisLevel next = cutscene.AddComponent<LoadThisLevel>();
			next.nextEnvLevelName = "Scene_EndCredits_01";
			next.isTimerOn = true;
			next.waitTime = CutsceneLength;
		}

		/// <summary>
		/// The credits roll (EndCreditsRoller), the game is marked finished with its achievement
		/// (UnlockFinishedGameAcheievment, over the eight mini games WorldLevelManager names), then the
		/// levels menu.
		/// </summary>
		public static void EndCredits()
		{
			Persistent.Ensure();
			Prefabs.MainCamera(true);
			Prefabs.AddLoadingManager(Build.Obj("LoadingManager"));
			GameObject credits = Build.Obj("EndCredits");
			credits.AddComponent<Animator>();
			credits.AddComponent<EndCreditsRoller>().speed = 1f;
			Build.Text("txtCredits", credits, GameInfoData.gameName + " - " + GameInfoData.gameDeveloper);

			UnlockFinishedGameAcheievment finished = Build.Obj("GameFinished").AddComponent<UnlockFinishedGameAcheievment>();
			finished.slac = Object.FindObjectOfType<SocialAchievementSystem>();
			finished.miniGamesIndexes = new string[8];
			for (int i = 0; i < finished.miniGamesIndexes.Length; i++)
			{
				finished.miniGamesIndexes[i] = (BuildList.LevelCount + 1 + i).ToString();
			}

			LoadThisLevel next = credits.AddComponent<LoadThisLevel>();
			next.nextEnvLevelName = "Scene__LevelsMenu";
			next.isTimerOn = true;
			next.waitTime = CreditsLength;
		}

		// ---- Parts ----

		static Image Picture(string name, GameObject parent, float x, float y)
		{
			GameObject go = Ui(name, parent);
			go.transform.localPosition = new Vector3(x, y, 0f);
			Image image = go.AddComponent<Image>();
			image.sprite = new Sprite();
			return image;
		}

	}
}

// Issue 7, the tutorials inside levels 1-3 and 5 (TutorialLevel) played from their setup with host
// input: the hints, the popups and their close, the tutorial-complete keys, the tutorial intro panel,
// the HUD intro, the treat-order tutorial, the treat and key hints; then the rules they rest on.
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
	[Collection("engine")]
	public class TutorialTests : RunTests
	{
		static bool Playing(string name, string clip)
		{
			return GameObject.Find(name).GetComponent<Animation>().IsPlaying(clip);
		}

		// ---- The jobs ----

		[Fact]
		public void TheHintsShowThroughTheTutorialManager()
		{
			Start(TutorialLevel.Hats);
			Engine.Frame();
			Assert.True(HostRun.Shown("TapCircle"));
			Assert.True(HostRun.Shown("IndexFinger"));
			Assert.True(Playing("TapCircle", "anim_TUT_TapCircleScale_01"));
			Assert.True(Playing("IndexFinger", "anim_TUT_IFTapHat_01"));
			run.Do("wait 10");
			Assert.False(HostRun.Shown("TapCircle"));
			Assert.False(HostRun.Shown("IndexFinger"));

			Start(TutorialLevel.Walls);
			Assert.True(HostRun.Shown("TapCircle"));
			Assert.True(Playing("IndexFinger", "anim_TUT_IFTapWall_01"));
			Assert.True(HostRun.Shown("TutorialLevel/TapWallHint"));
			run.Do("wait 10");
			Assert.False(HostRun.Shown("IndexFinger"));
			Assert.False(HostRun.Shown("TutorialLevel/TapWallHint"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheSpawnerAndGoalPopupsShowAndReportTheirClose()
		{
			Start(TutorialLevel.Hats);
			run.Do("wait " + IntroTime);
			TapHat(3, 0.5f);
			Assert.False(HostRun.Shown("Canvas_InGame/Popup_CoolDown/Panel"));
			// A tap past the hat's three bunnies: the spawner's popup.
			TapHat(1, 0.5f);
			Assert.True(HostRun.Shown("Canvas_InGame/Popup_CoolDown/Panel"));
			run.Do("tap Canvas_InGame/Popup_CoolDown/Panel/Button_Close");
			Assert.False(HostRun.Shown("Canvas_InGame/Popup_CoolDown/Panel"));
			// Its close reached the spawner: the next tap shows it again.
			TapHat(1, 0.5f);
			Assert.True(HostRun.Shown("Canvas_InGame/Popup_CoolDown/Panel"));

			// The first bunny saved (two more needed): the goal's popup, 4 s later.
			Assert.True(run.Until(() => State.savedBunnies == 1, 5f));
			Assert.False(HostRun.Shown("Canvas_InGame/Popup_Goal/Panel"));
			run.Do("wait 4.1");
			Assert.True(HostRun.Shown("Canvas_InGame/Popup_Goal/Panel"));
			run.Do("tap Canvas_InGame/Popup_Goal/Panel/Button_Close");
			Assert.False(HostRun.Shown("Canvas_InGame/Popup_Goal/Panel"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheWallDemoShowsItsPopupOnceUntilClosed()
		{
			Start(TutorialLevel.WallsDemo);
			ActionTutorial popup = GameObject.Find("Canvas_InGame/Popup_Walls").GetComponent<ActionTutorial>();
			int closes = 0;
			popup.CallbackEvent.AddListener(() => closes++);
			// After 1 s the finger taps; 1 s later the blink, the first wall and the popup.
			run.Do("wait 1.5");
			Assert.True(Playing("TutorialLevel/TutDangerWalls03/DemoFinger", "anim_TUT_IFTapWall_02"));
			Assert.False(HostRun.Shown("TutorialLevel/TutDangerWalls03/TapBlinkOne"));
			Assert.False(HostRun.Shown("Canvas_InGame/Popup_Walls/Panel"));
			run.Do("wait 0.6");
			Assert.True(HostRun.Shown("TutorialLevel/TutDangerWalls03/TapBlinkOne"));
			Assert.True(HostRun.Shown("Canvas_InGame/Popup_Walls/Panel"));
			Assert.True(HostRun.Shown("TutorialLevel/TutDangerWalls03/WallArtOne"));
			run.Do("wait 3");
			Assert.True(HostRun.Shown("TutorialLevel/TutDangerWalls03/WallArtTwo"));

			// The next rounds (every 7 s) leave the open popup as it is.
			run.Do("wait 4.1");
			Assert.Equal(Vector3.one, popup.panel.transform.localScale);
			run.Do("wait 7");
			Assert.Equal(Vector3.one, popup.panel.transform.localScale);

			run.Do("tap Canvas_InGame/Popup_Walls/Panel/Button_Close");
			Assert.False(HostRun.Shown("Canvas_InGame/Popup_Walls/Panel"));
			Assert.Equal(1, closes);
			// Closed, it comes back with the next round.
			run.Do("wait 7");
			Assert.True(HostRun.Shown("Canvas_InGame/Popup_Walls/Panel"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheFirstSpawnAndTheFirstWallCompleteTheirTutorials()
		{
			Start(TutorialLevel.Hats);
			run.Do("wait " + IntroTime);
			Assert.Equal(0, ObscuredPrefs.GetInt("tutorial_complete_1", 0));
			TapHat(1, 0.5f);
			Assert.Equal(1, ObscuredPrefs.GetInt("tutorial_complete_1", 0));

			// Level 2: the fire trap stands on the walk; the wall built before it turns the bunny to the goal.
			Start(TutorialLevel.Walls);
			run.Do("wait " + IntroTime);
			Assert.Equal(0, ObscuredPrefs.GetInt("tutorial_complete_2", 0));
			run.Do("tap WallSpot");
			Assert.Equal(1, ObscuredPrefs.GetInt("tutorial_complete_2", 0));
			Assert.Equal(1, State.spawnedWalls);
			Assert.NotNull(GameObject.Find("TutWall(Clone)"));
			TapHat(1, 0.5f);
			run.Do("wait 4");
			Assert.Equal(1, State.savedBunnies);
			Assert.Equal(0, State.lostBunnies);
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheTutorialIntroPanelShowsAndHides()
		{
			Start(TutorialLevel.Hats);
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_TutorialIntro"));
			Assert.Equal(1f, Time.timeScale);
			run.Do("tap Canvas_InGame/Panel_TutorialIntro/Button_TutorialIntroClose");
			Assert.False(HostRun.Shown("Canvas_InGame/Panel_TutorialIntro"));
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void TheCircusIntroPicksTheHudIntro()
		{
			// Circus level 1: no pickup UI; the game panel moved out of sight, no intro animation.
			Start(TutorialLevel.Hats);
			Assert.False(HostRun.Shown("Canvas_InGame/Panel_Game/PUChain"));
			Assert.Equal(300f, GameObject.Find("Canvas_InGame/Panel_Game").transform.position.y);
			Assert.False(Playing("Canvas_InGame/Panel_Game", "anim_UILevelIntro"));

			// Circus level 3: the ordinary HUD intro.
			Start(TutorialLevel.WallsDemo);
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Game/PUChain"));
			Assert.Equal(0f, GameObject.Find("Canvas_InGame/Panel_Game").transform.position.y);
			Assert.True(Playing("Canvas_InGame/Panel_Game", "anim_UILevelIntro"));
		}

		static bool TreatOut(string name)
		{
			GameObject treat = GameObject.Find(name);
			return treat.GetComponent<BoxCollider2D>().enabled && treat.transform.Find("Sprite").gameObject.activeSelf;
		}

		[Fact]
		public void TheTreatOrderTutorialPlaysOnceAndReleasesTheTreats()
		{
			Start(TutorialLevel.WallsDemo);
			// The HUD intro ends (1 s): the order tutorial plays, the game paused, the treats held.
			run.Do("wait 1.1");
			Assert.True(Playing("Canvas_InGame/PickUpOrderTutorial", "anim_PickUpOrder"));
			Assert.True(State.isPaused);
			run.Do("wait 1.5");
			Assert.False(TreatOut("Cherry"));
			// Its end (2 s) unpauses, saves the tutorial done and lets the treats fly to their places.
			run.Do("wait 0.5");
			Assert.False(State.isPaused);
			Assert.Equal(1, ObscuredPrefs.GetInt("tutorial_complete_3", 0));
			run.Do("wait 2.5");
			Assert.True(TreatOut("Cherry"));
			Assert.True(TreatOut("Strawberry"));
			Assert.True(TreatOut("Blueberry"));

			// The level loaded again: no tutorial, the treats come out by themselves.
			UnityEngine.SceneManagement.SceneManager.LoadScene(TutorialLevel.WallsDemo);
			run.Do("wait 1.2");
			Assert.False(Playing("Canvas_InGame/PickUpOrderTutorial", "anim_PickUpOrder"));
			Assert.False(State.isPaused);
			run.Do("wait 3.5");
			Assert.True(TreatOut("Blueberry"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheFourthTreatShowsTheFlashingSweets()
		{
			Start(TutorialLevel.WallsDemo);
			run.Do("wait " + IntroTime);
			Assert.False(HostRun.Shown("TutorialLevel/FlashingSweets"));
			TapHat(1, 0.5f);
			// Cherry and strawberry on the way right, blueberry then the lollipop on the way back.
			Assert.True(run.Until(() => State.TreatsCount == 3, 6f));
			Assert.False(HostRun.Shown("TutorialLevel/FlashingSweets"));
			Assert.True(run.Until(() => State.TreatsCount == 4, 2f));
			Engine.Frame();
			Assert.True(HostRun.Shown("TutorialLevel/FlashingSweets"));
			Assert.False(UnityEngine.Object.FindObjectOfType<PickupManager>().isChainBroken);
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheKeyShowsItsPopupAndReportsItsClose()
		{
			Start(TutorialLevel.CagedAnimals);
			ActionTutorial popup = GameObject.Find("Canvas_InGame/Popup_Key").GetComponent<ActionTutorial>();
			int closes = 0;
			popup.CallbackEvent.AddListener(() => closes++);
			run.Do("wait " + IntroTime);
			Assert.False(HostRun.Shown("Canvas_InGame/Popup_Key/Panel"));
			TapHat(1, 0.5f);
			Assert.True(run.Until(() => State.gotKey, 4f));
			Assert.True(HostRun.Shown("Canvas_InGame/Popup_Key/Panel"));
			run.Do("tap Canvas_InGame/Popup_Key/Panel/Button_Close");
			Assert.False(HostRun.Shown("Canvas_InGame/Popup_Key/Panel"));
			Assert.Equal(1, closes);
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheArrowMovesFromTheKeyToTheCageUntilTheAnimalsAreFree()
		{
			Start(TutorialLevel.CagedAnimals);
			run.Do("wait " + IntroTime);
			Assert.True(HostRun.Shown("TutorialLevel/KeyArrow"));
			Assert.False(HostRun.Shown("TutorialLevel/CageArrow"));
			TapHat(1, 0.5f);
			Assert.True(run.Until(() => State.gotKey, 4f));
			Engine.Frame();
			Assert.False(HostRun.Shown("TutorialLevel/KeyArrow"));
			Assert.True(HostRun.Shown("TutorialLevel/CageArrow"));
			Assert.True(run.Until(() => State.AnimalsCount == 1, 5f));
			Engine.Frame();
			Assert.False(HostRun.Shown("TutorialLevel/CageArrow"));
			Assert.Empty(Errors());
		}

		// ---- The rules ----

		[Fact]
		public void WithTheTutorialOffTheWallHintStaysHidden()
		{
			run.Start(TutorialLevel.Walls.ToString());
			UnityEngine.Object.FindObjectOfType<TutorialManager>().isTutorialActive = false;
			Engine.Frame();
			Engine.Frame();
			Assert.False(HostRun.Shown("TapCircle"));
			Assert.False(HostRun.Shown("IndexFinger"));
		}

		[Fact]
		public void TheHintStopsOnceTheTargetIsSaved()
		{
			Start(TutorialLevel.Hats);
			Assert.True(HostRun.Shown("TapCircle"));
			State.SaveBunnies(LevelScene.TargetBunnies);
			Engine.Frame();
			Assert.False(HostRun.Shown("TapCircle"));
			Assert.False(HostRun.Shown("IndexFinger"));
		}

		[Fact]
		public void TheTutorialCompleteComponentsSaveUnderTheLevelIndex()
		{
			Start(TutorialLevel.WallsDemo);
			GameObject go = GameObject.Find("TutorialLevel");
			go.AddComponent<TutorialCompleteOnAnimalsFreed>();
			go.AddComponent<TutorialCompleteOnSwitchActivated>();
			go.SendMessage("OnSwitchTriggered");
			Assert.Equal(1, ObscuredPrefs.GetInt("tutorial_complete_3", 0));
			ObscuredPrefs.SetInt("tutorial_complete_3", 0);
			go.SendMessage("OnAnimalsRescued");
			Assert.Equal(1, ObscuredPrefs.GetInt("tutorial_complete_3", 0));
			Assert.Equal(0, ObscuredPrefs.GetInt("tutorial_complete_1", 0));
		}
	}
}

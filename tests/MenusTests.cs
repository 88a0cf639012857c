// The levels menu, the world map, the story, the ending and the credits (issue 11), run through the
// build list's scenes and the host's input.
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	/// <summary>Saved prefs written before a launch, as an earlier run would have left them.</summary>
	static class SavedPrefs
	{
		public static void Write(HostRun run, params (string key, object value)[] values)
		{
			// The reset comes first, so the launch starts from exactly the keys written below.
			Engine.Reset(run.PrefsPath);
			foreach ((string key, object value) in values)
			{
				// The value's runtime type picks the setter. Any type other than int or float is
				// cast to string, so a double such as 75.0 would throw InvalidCastException; float
				// values need the f suffix.
				if (value is int) PlayerPrefs.SetInt(key, (int)value);
				else if (value is float) PlayerPrefs.SetFloat(key, (float)value);
				else PlayerPrefs.SetString(key, (string)value);
			}
			// The prefs are saved here so that the launch reads them.
			PlayerPrefs.Save();
		}

		/// <summary>Every level's score key (1 to 64) at the same value.</summary>
		public static (string, object)[] AllScores(float score, params (string, object)[] more)
		{
			// The keys run from LEVEL_SCORE_1 to LEVEL_SCORE_LevelCount. The extra pairs come
			// after them, so Write sets them later, and a repeated key ends up with the extra
			// value.
			return Enumerable.Range(1, BuildList.LevelCount).Select(i => ("LEVEL_SCORE_" + i, (object)score)).Concat(more).ToArray();
		}
	}

	[Collection("engine")]
	public class MenusTests
	{
		/// <summary>
		/// The button is looked up by object name through the host. The result is null if that
		/// object has no LevelButton.
		/// </summary>
		static LevelButton Button(string name)
		{
			return HostCommands.Named(name).GetComponent<LevelButton>();
		}

		static Text Text(string name)
		{
			return HostCommands.Named(name).GetComponent<Text>();
		}

		// ---- The levels menu ----

		[Fact]
		public void LevelsMenuShowsLocksAndMetersAndATappedLevelLoads()
		{
			using (HostRun run = new HostRun())
			{
				// Level 2 is unlocked and scored 50, and level 1 is scored 75. Level 3 stays
				// locked.
				SavedPrefs.Write(run, ("2_unlocked", 1), ("LEVEL_SCORE_1", 75f), ("LEVEL_SCORE_2", 50f));
				run.Start("Scene__LevelsMenu");
				run.Do("wait 1");

				// 13 + 15 + 17 + 19 level buttons (the last of each world a boss), 9 mini games.
				Assert.Equal(new[] { 13, 15, 17, 19, 9 }, new[] { "Panel_Circus", "Panel_City", "Panel_Forest", "Panel_Farm", "Panel_MiniGames" }
					.Select(p => HostCommands.Named(p).transform.childCount));
				// Boss button 1 is level 13, the last circus level. Boss button 4 is level 64
				// because 13 + 15 + 17 + 19 = 64.
				Assert.Equal(13, Button("LevelMenuUIBossButton_1").myLevelNumber);
				Assert.Equal(64, Button("LevelMenuUIBossButton_4").myLevelNumber);
				Assert.Equal(65, Button("LevelMenuUIButton_65").myLevelNumber);
				// Button 18 is the fifth button in the city panel: 18 - 13 = 5.
				Assert.Equal(5, Button("LevelMenuUIButton_18").myRealButtonNumber);

				// The happy meter fills to score / 100, so 75 gives 0.75.
				Assert.Equal(0.75f, Button("LevelMenuUIButton_1").happyMeter.fillAmount, 3);
				Assert.Equal("1", Button("LevelMenuUIButton_1").myButtonNumber.text);
				Assert.Equal(0.5f, Button("LevelMenuUIButton_2").happyMeter.fillAmount, 3);
				Assert.True(HostCommands.Named("LevelMenuUIButton_2").GetComponent<Button>().interactable);
				// A locked level's button can't be pressed, and its number is drawn at half alpha.
				Assert.False(HostCommands.Named("LevelMenuUIButton_3").GetComponent<Button>().interactable);
				Assert.Equal(0.5f, Button("LevelMenuUIButton_3").myButtonNumber.color.a, 3);
				// Mini game 65 is locked because no "65_unlocked" key was written.
				Assert.False(HostCommands.Named("LevelMenuUIButton_65").GetComponent<Button>().interactable);

				// The circus meter: (75 + 50) / 13 levels, floored.
				Assert.Equal("9", Text("txtCircusScore_Pre").text);

				run.Do("tap LevelMenuUIButton_2");
				// The tap starts the ribbon animation and the button sound at once; the level load
				// comes after them.
				Assert.True(HostCommands.Named("Panel_StatsBox").GetComponent<Animation>().IsPlaying("anim_LevelMenuRibbonGoingUp"));
				Assert.True(HostCommands.Named("UIButtonSounds").GetComponent<AudioSource>().isPlaying);
				Assert.True(run.Until(() => Application.loadedLevelName == BuildList.LevelName(2), 10f));
				// The level is reached through the empty loading scene, not loaded straight from
				// the menu.
				Assert.Equal(new[] { "Scene__LevelsMenu", "Scene_EmptyLoading", "Sc_Level_02" }, run.SceneLoads());
			}
		}

		[Fact]
		public void SwipesSnapBetweenTheWorldPages()
		{
			using (HostRun run = new HostRun())
			{
				// The circus boss has a score: the layout with every world (five pages).
				SavedPrefs.Write(run, ("LEVEL_SCORE_13", 100f));
				run.Start("Scene__LevelsMenu");
				run.Do("wait 1");
				ScrollRect scroll = HostCommands.Named("ScrollView").GetComponent<ScrollRect>();
				HorizontalScrollSnap snap = scroll.GetComponent<HorizontalScrollSnap>();
				// With five pages, page i sits at a normalized position of i / 4, so 0.25 is the
				// second page and 0.5 the third.
				Assert.Equal(5, snap.itemCount);
				Assert.True(HostRun.Shown("CircusAndTownBackDrop"));
				Assert.False(HostRun.Shown("CircusBackDrop"));
				Assert.Equal("7", Text("txtCircusScore_Post").text);	// 100 / 13 levels

				Transform tx = HostCommands.Named("LevelTx").transform;
				run.Do("drag ScrollView -6 0");
				// The z rotation of LevelTx changes while the drag is going on.
				Assert.NotEqual(0f, tx.rotation.z);
				run.Do("wait 1");
				Assert.Equal(0.25f, scroll.horizontalNormalizedPosition, 3);
				run.Do("drag ScrollView -6 0", "wait 1");
				Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 3);
				run.Do("drag ScrollView 6 0", "wait 1");
				Assert.Equal(0.25f, scroll.horizontalNormalizedPosition, 3);
				// A short drag snaps back to the page it left.
				run.Do("drag ScrollView -1 0", "wait 1");
				Assert.Equal(0.25f, scroll.horizontalNormalizedPosition, 3);
				// Past the last page it stays on the last.
				run.Do("drag ScrollView -6 0", "wait 1", "drag ScrollView -6 0", "wait 1", "drag ScrollView -6 0", "wait 1");
				Assert.Equal(1f, scroll.horizontalNormalizedPosition, 3);
			}
		}

		[Theory]
		[InlineData(0f, 2, LevelsMenuContent.PreLayoutPage)]	// circus boss not beaten: circus and one page
		[InlineData(100f, 5, LevelsMenuContent.PostLayoutPage)]
		public void TheLayoutFollowsTheCircusBoss(float bossScore, int pages, float openingPage)
		{
			using (HostRun run = new HostRun())
			{
				// LASTLEVELINDEX 5 is set in both cases, so only the boss score decides the layout
				// and its opening page.
				SavedPrefs.Write(run, ("LEVEL_SCORE_13", bossScore), ("LASTLEVELINDEX", 5));
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5");
				Assert.Equal(pages, HostCommands.Named("ScrollView").GetComponent<HorizontalScrollSnap>().itemCount);
				LevelMenuPosition position = HostCommands.Named("ScrollView").GetComponent<LevelMenuPosition>();
				// The backdrop's x position is compared to two decimals against the page constant
				// for that layout.
				Assert.Equal(openingPage, position.myBackdrop.anchoredPosition.x, 2);
				Assert.Equal(pages == 5 ? "CircusAndTownBackDrop" : "CircusBackDrop", position.myBackdrop.name);
			}
		}

		[Theory]
		[InlineData(5, LevelsMenuContent.PostLayoutPage)]
		[InlineData(64, LevelsMenuContent.PostLayoutPage)]
		[InlineData(67, LevelsMenuContent.MiniGamesPage)]	// a mini game: the mini games' page
		public void TheMenuOpensAtTheLastLevelsPage(int lastLevel, float page)
		{
			using (HostRun run = new HostRun())
			{
				SavedPrefs.Write(run, ("LEVEL_SCORE_13", 100f), ("LASTLEVELINDEX", lastLevel));
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5");
				// Levels 5 and 64 open the same page. Mini game 67 opens the mini games page
				// instead.
				Assert.Equal(page, HostCommands.Named("CircusAndTownBackDrop").GetComponent<RectTransform>().anchoredPosition.x, 2);
			}
		}

		[Fact]
		public void TheMenuShowsTheWorldAndGlobalScoresTollsAndBank()
		{
			using (HostRun run = new HostRun())
			{
				// Circus 13 levels at 100; city 15 at 60; forest and farm at 0: global (1300 + 900) / 64.
				(string, object)[] prefs = Enumerable.Range(1, 13).Select(i => ("LEVEL_SCORE_" + i, (object)100f))
					.Concat(Enumerable.Range(14, 15).Select(i => ("LEVEL_SCORE_" + i, (object)60f)))
					.Concat(new (string, object)[] { ("BUNNYLOSTTOLL", 4), ("BUNNYSAVEDTOLL", 21) }).ToArray();
				SavedPrefs.Write(run, prefs);
				run.Start("Scene__LevelsMenu");
				run.Do("wait 2");
				// That works out to 2200 / 64 = 34.375. It is shown as "34", and the bar fills to
				// 0.34.
				Assert.Equal("100", Text("txtCircusScore_Post").text);
				Assert.Equal(1f, HostCommands.Named("CircusMeter_Post").GetComponent<Image>().fillAmount, 3);
				// The city's 60 fills its meter to 0.6, and the forest's 0 leaves its meter empty.
				Assert.Equal(0.6f, HostCommands.Named("CityMeter").GetComponent<Image>().fillAmount, 3);
				Assert.Equal(0f, HostCommands.Named("ForestMeter").GetComponent<Image>().fillAmount, 3);
				Assert.Equal("34", Text("txtGlobalScore").text);
				Assert.Equal(0.34f, HostCommands.Named("GlobalScoreBar").GetComponent<Image>().fillAmount, 2);
				Assert.Equal("4", Text("txtBunniesLost").text);
				Assert.Equal("21", Text("txtBunniesSaved").text);
				Assert.Equal(BunnyBank.GetBunnyCount().ToString(), Text("txtBunnyBank").text);
				Assert.Equal(BunnyBank.getVirtualCurrencyCount().ToString(), Text("txtCoins").text);

				// A second look (the state's callback and Start both count) does not add up twice.
				LevelsMenuScores scores = Object.FindObjectOfType<LevelsMenuScores>();
				// A second count of the scores must give the same global value.
				scores.CheckAllScore();
				Assert.Equal("34", Text("txtGlobalScore").text);
			}
		}

		[Fact]
		public void ANewMiniGameIsAnnouncedOnceAndTheSwipeHintClosesOnASwipe()
		{
			using (HostRun run = new HostRun())
			{
				// SECRETLEVELORDER is one ahead of MGPOPUPORDER, so one mini game is still to be
				// announced.
				SavedPrefs.Write(run, ("SECRETLEVELORDER", 2), ("MGPOPUPORDER", 1), ("canShowMgPopup", 1), ("LEVEL_SCORE_13", 100f));
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.2");
				Assert.True(HostRun.Shown("Panel_SwipeHint"));
				// The flag is cleared within 0.2 s, before the popup appears.
				Assert.Equal(0, ObscuredPrefs.GetInt("canShowMgPopup"));
				Assert.False(HostRun.Shown("Panel_NewMiniGame"));
				run.Do("wait 0.5");
				Assert.True(HostRun.Shown("Panel_NewMiniGame"));
				Assert.True(HostRun.Shown("txtNewMiniGame_02"));
				Assert.False(HostRun.Shown("txtNewMiniGame_01"));
				// The popup shows the second mini game's text and moves MGPOPUPORDER up to 2,
				// level with SECRETLEVELORDER.
				Assert.Equal(2, ObscuredPrefs.GetInt("MGPOPUPORDER"));

				// A full swipe to another page closes the swipe hint.
				run.Do("drag ScrollView -6 0", "wait 1.5");
				Assert.False(HostRun.Shown("Panel_SwipeHint"));
				run.Do("quit");

				// Shown once: the next launch has neither.
				run.Start("Scene__LevelsMenu");
				run.Do("wait 1");
				Assert.False(HostRun.Shown("Panel_NewMiniGame"));
				Assert.False(HostRun.Shown("Panel_SwipeHint"));
			}
		}

		[Theory]
		[InlineData("btn_MG01", "Sc_MG_01")]
		[InlineData("btn_MG09", "Sc_MG_09")]
		public void TheMiniGameButtonsOpenTheirMiniGames(string button, string scene)
		{
			using (HostRun run = new HostRun())
			{
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5", "tap " + button);
				Assert.True(run.Until(() => Application.loadedLevelName == scene, 10f));
			}
		}

		// ---- The world map ----

		[Fact]
		public void AfterTheSecondBossTheMapHopsFromCityToForestAndLoadsTheForest()
		{
			using (HostRun run = new HostRun())
			{
				// The boss scene's DieByBarrels gives the map its count (boss 2: 1, the city).
				run.Start(BuildList.LevelName(28));
				run.Do("wait 0.1");
				UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_EnvTransition_02");
				run.Do("wait 0.1");
				MapMovementManager map = Object.FindObjectOfType<MapMovementManager>();
				// The map starts at the city with the Eye2 image shown, and after 2.5 s it has
				// moved on to the forest.
				Assert.Equal(MapMovementManager.transition.CityComplete, map.currentScene);
				Assert.True(HostRun.Shown("Eye2"));

				run.Do("wait 2.5");
				Assert.Equal("music_City", Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().clip.name);
				Assert.Equal(MapMovementManager.transition.ForestComplete, map.currentScene);
				Assert.Equal(Vector3.one, map.bunny.rectTransform.localScale);
				run.Do("wait 1");
				Assert.True(HostRun.Shown("Eye3"));
				Assert.True(map.bunnyHealing.isPlaying);
				// The forest grows into focus, the city shrinks.
				Assert.True(map.localIdleRef.forestMask.rectTransform.sizeDelta.x > 400f);
				Assert.True(map.localIdleRef.cityMask.rectTransform.sizeDelta.x < 400f);

				// At the forest the bunny shrinks away and the forest's first level loads.
				Assert.True(run.Until(() => Application.loadedLevelName == BuildList.LevelName(29), 12f));
				// The forest's first level, 29, is reached through the loading scene.
				Assert.Equal(new[] { "Sc_BossLevel_02", "Scene_EnvTransition_02", "Scene_EmptyLoading", "Sc_Level_29" }, run.SceneLoads());
			}
		}

		[Theory]
		[InlineData(3)]
		[InlineData(4)]
		public void FromTheFarmTheBunnyStaysAndTheNextLevelLoads(int count)
		{
			using (HostRun run = new HostRun())
			{
				run.Start("Scene_EnvTransition_03");
				MapMovementManager map = Object.FindObjectOfType<MapMovementManager>();
				// Counts 3 and 4 both lead to the farm. The bunny stays at the farm's x and
				// shrinks to scale zero, and then level 46 loads.
				map.SetCount(count);
				run.Do("wait 4");
				Assert.Equal(MapMovementManager.transition.FarmComplete, map.currentScene);
				Assert.Equal(map.farm.rectTransform.position.x, map.bunny.rectTransform.position.x, 1);
				Assert.Equal(Vector3.zero, map.bunny.rectTransform.localScale);
				Assert.True(run.Until(() => Application.loadedLevelName == BuildList.LevelName(46), 10f));
				map.SetCount(0);
			}
		}

		// ---- The story ----

		[Fact]
		public void ReplayStoryLeadsThroughTheStartMenuToTheStoryAndADoubleTapSkipsBackToTheMenu()
		{
			using (HostRun run = new HostRun())
			{
				SavedPrefs.Write(run, ("FIRSTTIMEPLAYING", 1), ("FIRSTTIMEPLAYING2", 1));
				run.Start("Scene__LevelsMenu");
				// Replay Story is tapped from the settings menu. It loads the logo intro and sets
				// FIRSTTIMESTORY to 0 and STORYPLAYONLY to 1.
				run.Do("wait 0.5", "tap btn_settingsmenu", "wait 1", "tap btn_ReplayStory");
				Assert.Equal("Scene__LogoIntro", Application.loadedLevelName);
				Assert.Equal(0, ObscuredPrefs.GetInt("FIRSTTIMESTORY", 1));
				Assert.Equal(1, ObscuredPrefs.GetInt("STORYPLAYONLY"));

				run.Do("wait 6", "tap btn_TapToStart");
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene__Story", 12f));
				run.Do("wait 1");
				Assert.True(HostCommands.Named("Story").GetComponent<Animation>().IsPlaying("anim_Story"));

				// One tap shows the prompt; the second skips.
				Text skip = Text("txtSkip");
				// The first tap slides the skip prompt to y = -300, and the story keeps playing.
				run.Do("tapat 0 0", "wait 0.6");
				Assert.Equal(-300f, skip.rectTransform.anchoredPosition.y, 1);
				Assert.Equal("Scene__Story", Application.loadedLevelName);
				// A second tap within the window skips the story. With STORYPLAYONLY set, the skip
				// leads to the levels menu and marks the story as seen.
				run.Do("tapat 0 0", "wait 0.1");
				Assert.Equal("Scene__LevelsMenu", Application.loadedLevelName);
				Assert.Equal(1, ObscuredPrefs.GetInt("FIRSTTIMESTORY"));

				// The story is seen: the next start goes to the levels menu.
				run.Do("quit");
				// With no scene given, the launch starts from the first scene. Since
				// FIRSTTIMESTORY is 1, it goes to the menu without the story.
				run.Start();
				run.Do("wait 6", "tap btn_TapToStart");
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene__LevelsMenu", 12f));
				Assert.DoesNotContain("Scene__Story", run.SceneLoads());
			}
		}

		[Fact]
		public void TheAgePanelLeadsToTheStoryWhichGoesOnToTheFirstLevel()
		{
			using (HostRun run = new HostRun())
			{
				SavedPrefs.Write(run, ("FIRSTTIMEPLAYING", 1));
				run.Start();
				run.Do("wait 5");
				// No script opens the age panel (see StoryAndEnding.AgePanel): shown here by hand.
				GameObject panel = FindInactive("AgeRange");
				panel.SetActive(true);
				// Tapping 6-8 and then OK records the range as 6 to 8. The panel scales down, and
				// the story loads within a second.
				run.Do("tap btn_Age_6_8", "tap btn_AgeRangeOK");
				AgeRange ages = panel.GetComponent<AgeRange>();
				Assert.Equal(6, ages.myStartAgeRange);
				Assert.Equal(8, ages.myFinishAgeRange);
				Assert.True(panel.GetComponent<Animation>().IsPlaying("anim_AgeRangeScaleDown"));
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene__Story", 1f));

				// Left alone, the story ends by itself (STORYPLAYONLY 0): the first level.
				run.Do("wait " + (StoryAndEnding.StoryLength + 0.5f).ToString(System.Globalization.CultureInfo.InvariantCulture));
				Assert.Equal(BuildList.LevelName(1), Application.loadedLevelName);
				Assert.Equal(1, ObscuredPrefs.GetInt("FIRSTTIMESTORY"));
			}
		}

		[Fact]
		public void ASecondTapAfterTheWindowOnlyShowsThePromptAgain()
		{
			using (HostRun run = new HostRun())
			{
				run.Start("Scene__Story");
				// The second tap comes 2 s after the first, outside the window, so it only shows
				// the prompt again. The third tap comes 0.1 s later, inside the window, and skips.
				run.Do("wait 0.5", "tapat 0 0", "wait 2", "tapat 0 0", "wait 0.1");
				Assert.Equal("Scene__Story", Application.loadedLevelName);
				run.Do("tapat 0 0", "wait 0.1");
				// STORYPLAYONLY is not set here, so skipping leads to level 1 instead of the menu.
				Assert.Equal(BuildList.LevelName(1), Application.loadedLevelName);
			}
		}

		static GameObject FindInactive(string name)
		{
			// The search returns the first child with that name found under any GameIntro's
			// parent. Objects with no parent are skipped, and the result is null if nothing
			// matches.
			foreach (GameIntro intro in Object.FindObjectsOfType<GameIntro>())
			{
				if (intro.transform.parent == null) continue;
				foreach (Transform child in intro.transform.parent)
				{
					if (child.name == name) return child.gameObject;
				}
			}
			return null;
		}

		// ---- The ending ----

		[Fact]
		public void TheEndShowsTheScorePicksTheEndingRollsTheCreditsAndFinishesTheGame()
		{
			using (HostRun run = new HostRun())
			{
				(string, object)[] prefs = SavedPrefs.AllScores(95f, ("BUNNYLOSTTOLL", 2), ("BUNNYSAVEDTOLL", 50))
					.Concat(Enumerable.Range(65, 8).Select(i => (i + "_unlocked", (object)1))).ToArray();
				SavedPrefs.Write(run, prefs);
				run.Start("Scene_EndGameResult_01");
				run.Do("wait 2");
				Assert.Equal("95", Text("txtGlobalScore").text);
				Assert.Equal("50", Text("txtStatsSaved").text);
				Assert.Equal("2", Text("txtStatsLost").text);
				Assert.Equal(0.95f, HostCommands.Named("GlobalScoreBar").GetComponent<Image>().fillAmount, 2);

				run.Do("tap btn_Continue");
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene_EndingCutscene_03", 10f));
				run.Do("wait 2");
				MusicManager music = Object.FindObjectOfType<MusicManager>();
				Assert.Equal("music_EndingCutscene03", music.GetComponent<AudioSource>().clip.name);
				Assert.Equal("EndingCutscene_03", music.transform.parent.name);
				// The ending music starts at full volume, and 17 s later it is fading out.
				Assert.Equal(1f, music.GetComponent<AudioSource>().volume, 2);
				run.Do("wait 17");
				Assert.True(music.GetComponent<AudioSource>().volume < 1f);

				Assert.True(run.Until(() => Application.loadedLevelName == "Scene_EndCredits_01", 10f));
				run.Do("wait 0.5");
				Assert.True(HostCommands.Named("EndCredits").GetComponent<Animator>().GetBool("isCreditsRolling"));
				// The credits mark the game finished and report an achievement as True.
				Assert.Equal(1, ObscuredPrefs.GetInt("game_finished"));
				Assert.Contains(Engine.Log, l => l.StartsWith("Achievement ") && l.EndsWith(" reported: True"));
				Assert.Equal("music_EndCredits", Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().clip.name);

				// When the credits end, the game goes back to the levels menu.
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene__LevelsMenu", StoryAndEnding.CreditsLength + 5f));
			}
		}

		[Theory]
		[InlineData(49.5f, "Scene_EndingCutscene_01")]
		[InlineData(50f, "Scene_EndingCutscene_02")]
		[InlineData(89.5f, "Scene_EndingCutscene_02")]
		[InlineData(90f, "Scene_EndingCutscene_03")]
		public void TheEndingFollowsTheGlobalScore(float score, string ending)
		{
			using (HostRun run = new HostRun())
			{
				SavedPrefs.Write(run, SavedPrefs.AllScores(score));
				run.Start("Scene_EndGameResult_01");
				run.Do("wait 0.5", "tap btn_Continue");
				Assert.True(run.Until(() => Application.loadedLevelName == ending, 10f));
			}
		}

		[Fact]
		public void WithoutEveryMiniGameTheGameIsFinishedButTheAchievementWaits()
		{
			using (HostRun run = new HostRun())
			{
				// Only mini game 65 is unlocked. The game is still marked finished, but no
				// achievement line is logged.
				SavedPrefs.Write(run, ("65_unlocked", 1));
				run.Start("Scene_EndCredits_01");
				run.Do("wait 0.5");
				Assert.Equal(1, ObscuredPrefs.GetInt("game_finished"));
				Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Achievement "));
			}
		}
	}
}

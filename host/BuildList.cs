// The build list: every scene in build order (index = place in the list), each with its setup.
//
// How the order was chosen, from what the scripts load:
// - 0 is "Scene__LogoIntro" (SettingsMenu loads it by name and by index 0).
// - Levels sit at their level number, 1 to 64: LevelButton loads myLevelNumber, and
//   UIManager_inGame.NextLevel loads loadedLevel + 1. The boss levels are 13, 28, 45 and 64
//   (HandleLevelEnd; UIManager_inGame ends the worlds at 12, 27, 44, 63); their names are
//   MusicManager's "Sc_BossLevel_01".."04". The scripts never name ordinary levels (scenes are
//   loaded by number), so they are "Sc_Level_NN" here.
// - After level 64 NextLevel loads "Scene_EndGameResult_01" by name, not index 65: index 65 is the
//   first mini game, as LevelButtonManager numbers the mini game buttons on from the last level
//   (world sizes 13, 15, 17, 19, then the mini games). There are nine (UIManager's cr_MG01..09;
//   Portal's secretLvlName names the same scenes, loaded with LoadLevelMinigame): "Sc_MG_01".."09",
//   65 to 73.
//   Disagreeing script, not followed: ShowAdManager.playMiniGame loads a random index 21-27 (an
//   older order); here those indices are levels of the second world. WorldLevelManager's sizes
//   (worlds, scores, music, unlock-all) were mended to this order: {13, 15, 17, 19, 9}.
// - The other scenes are loaded by name, so they follow in any order: the end result, the loading
//   scene, the levels menu, the story, the world map transitions ("Scene_EnvTransition_01".."03",
//   MusicManager), the ending cutscenes (LoadThisLevel) and the end credits.
//   Not added: "sc__Transition" and "sc_VH_lvl01_newUI" (Levelmanager, a test script), "New1-01"
//   (FinalMovieScene), fixed indices 1-8 of LvlSelector/LoseScreen/WinScreen/PauseGameMenu (an
//   older prototype's order).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameHost
{
	public static class BuildList
	{
		public const int LevelCount = 64;
		public static readonly int[] BossLevels = { 13, 28, 45, 64 };
		public const int MiniGameCount = 9;

		public static string LevelName(int level)
		{
			int boss = Array.IndexOf(BossLevels, level);
			return boss >= 0 ? "Sc_BossLevel_0" + (boss + 1) : "Sc_Level_" + level.ToString("00");
		}

		public static string MiniGameName(int number)
		{
			return "Sc_MG_" + number.ToString("00");
		}

		/// <summary>The scenes in build order, each with its setup.</summary>
		public static List<KeyValuePair<string, Action>> Entries()
		{
			List<KeyValuePair<string, Action>> list = new List<KeyValuePair<string, Action>>();
			Action<string, Action> add = (name, setup) => list.Add(new KeyValuePair<string, Action>(name, setup));

			add("Scene__LogoIntro", GameHost.Scenes.LogoIntro);
			for (int level = 1; level <= LevelCount; level++)
			{
				int n = level;
				int boss = Array.IndexOf(BossLevels, n);
				if (boss >= 0) add(LevelName(n), () => GameHost.Scenes.BossLevel(boss + 1));
				else if (RingMasterLevel.Has(n)) add(LevelName(n), () => RingMasterLevel.Build(n));
				else if (TutorialLevel.Has(n)) add(LevelName(n), () => TutorialLevel.Build(n));
				else if (ToolsLevels.Has(n)) add(LevelName(n), () => ToolsLevels.Build(n));
				else if (PlatformerLevel.Has(n)) add(LevelName(n), () => PlatformerLevel.Build(n));
				else if (TreatsLevel.Has(n)) add(LevelName(n), () => TreatsLevel.Build(n));
				else add(LevelName(n), () => LevelScene.Build(n));
			}
			for (int mg = 1; mg <= MiniGameCount; mg++)
			{
				int n = mg;
				add(MiniGameName(n), () => GameHost.Scenes.MiniGame(n));
			}
			add("Scene_EndGameResult_01", StoryAndEnding.EndGameResult);
			add("Scene_EmptyLoading", GameHost.Scenes.EmptyLoading);
			add("Scene__LevelsMenu", GameHost.Scenes.LevelsMenu);
			add("Scene__Story", StoryAndEnding.Story);
			add("Scene_EnvTransition_01", () => StoryAndEnding.EnvTransition(1));
			add("Scene_EnvTransition_02", () => StoryAndEnding.EnvTransition(2));
			add("Scene_EnvTransition_03", () => StoryAndEnding.EnvTransition(3));
			add("Scene_EndingCutscene_01", () => StoryAndEnding.EndingCutscene(1));
			add("Scene_EndingCutscene_02", () => StoryAndEnding.EndingCutscene(2));
			add("Scene_EndingCutscene_03", () => StoryAndEnding.EndingCutscene(3));
			add("Scene_EndCredits_01", StoryAndEnding.EndCredits);
			return list;
		}

		/// <summary>Puts the build list into the engine (replacing any earlier one).</summary>
		public static void Register()
		{
			// Nothing here reaches the internet: the network probe asks this machine, where nothing
			// answers, so the game sees itself offline (shared/design.md).
			ConnectivityChecker.probeUri = "http://127.0.0.1:9/";
			Engine.ClearScenes();
			foreach (KeyValuePair<string, Action> scene in Entries())
			{
				Engine.AddScene(scene.Key, scene.Value);
			}
		}
	}
}

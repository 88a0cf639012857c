// Issue 4: an ordinary level played from its setup with host input (taps on the hat and the
// buttons, simulated time): win, lose, pause/resume/restart/menu, then the rules those rest on.
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Tests in the xUnit "engine" collection run one at a time rather than in parallel, so they
	/// never drive the shared Engine at the same moment.
	/// </summary>
	[Collection("engine")]
	public class LevelTests : RunTests
	{
		// Odd levels: the walk reaches the goal hat; even levels: it reaches the fire trap.
		const int GoalLevel = 1;
		const int TrapLevel = 2;

		/// <summary>
		/// The level loaded again in the same run (the prefs set so far kept), and its first frame
		/// run, so its Start methods are done before a test calls GameState itself.
		/// </summary>
		static void Load(int level)
		{
			Engine.Boot(level.ToString());
			Engine.Frame();
		}

		void TapButton(string path)
		{
			// The path goes into the same host command form as "wait" and "drag", so it names the
			// object by its hierarchy path under the canvas.
			run.Do("tap " + path);
		}

		static int Count(string logged)
		{
			// This counts log lines that contain the text anywhere, so a prefix such as
			// "...Sc_Level_01 score=" matches whatever score follows it.
			return Engine.Log.Count(line => line.Contains(logged));
		}

		// ---- The jobs ----

		[Fact]
		public void WinALevel()
		{
			Start(GoalLevel);
			// The spawner stays off while the bank bunnies walk to the intro hat; it is switched
			// on only when the intro ends.
			Spawner spawner = UnityEngine.Object.FindObjectOfType<Spawner>();
			Assert.False(spawner.enabled);
			// The bank bunnies walk to the intro hat at the intro's speed.
			Assert.True(run.Until(() => UnityEngine.Object.FindObjectsOfType<PlatformerBunnyMovement>().Length > 0, IntroTime));
			// The short wait lets the walkers run a few frames before their speed is read.
			run.Do("wait 0.1");
			Assert.All(UnityEngine.Object.FindObjectsOfType<PlatformerBunnyMovement>(), b => Assert.Equal(10f, b.movingSpeed));
			// A full IntroTime after the walkers appear is enough for the whole intro to finish.
			run.Do("wait " + IntroTime);
			// The bank bunnies went into the intro hat, the hat flew to the spawn hat, the spawner is on.
			Assert.True(spawner.enabled);
			Assert.False(HostRun.Shown("Canvas_InGame/Panel_SpawnHatIntro"));

			TapHat(3, 0.5f);
			// Right after three taps, all three bunnies are still on screen; none has reached the
			// goal yet.
			Assert.Equal(3, State.onScreenBunnies);
			// Ten simulated seconds let all three walk to the goal hat and let the win screen
			// settle.
			Engine.Run(10f);

			GameState state = State;
			// With three saved and none lost, the score is 100, and each of the prefs below is
			// written once.
			Assert.Equal(3, state.savedBunnies);
			Assert.Equal(0, state.onScreenBunnies);
			Assert.True(state.levelComplete);
			Assert.Equal(1, ObscuredPrefs.GetInt("1_complete", 0));
			Assert.Equal(1, ObscuredPrefs.GetInt("2_unlocked", 0));
			Assert.Equal(100f, ObscuredPrefs.GetFloat("LEVEL_SCORE_1", 0f));
			Assert.Equal(3, ObscuredPrefs.GetInt("BUNNYSAVEDTOLL", 0));
			// Saving costs no bank bunny; a full meter pays the base coins once.
			Assert.Equal(BunnyBank.INITIAL_BUNNY_COUNT, BunnyBank.GetBunnyCount());
			Assert.Equal(BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE, BunnyBank.getVirtualCurrencyCount());
			// The analytics line must appear exactly once. The win screen may not report the
			// completion a second time.
			Assert.Equal(1, Count("Progression Complete Circus:Sc_Level_01 score=100"));
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Win-J"));
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Win-J/WinScreenStats/ResultsRibbon/Text_Perfect"));
			Assert.Equal("100%", GameObject.Find("Canvas_InGame/Panel_Win-J/WinScreenStats/HappyMeter/HappyMeterPoints").GetComponent<UnityEngine.UI.Text>().text);
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Win-J/Panel_ShareControls"));
			Assert.Equal("5", GameObject.Find("Canvas_InGame/Panel_Win-J/WinScreenStats/BunnyBankAvatar/BunnyBankCount").GetComponent<UnityEngine.UI.Text>().text);
			// The level must finish without any error line in the log.
			Assert.Empty(Errors());

			// Next level: through the loading scene to build index 2.
			TapButton("Canvas_InGame/Panel_Win-J/Panel_ShareControls/Button_Next");
			// Three seconds cover the stop in the loading scene and the load of the next level.
			Engine.Run(3f);
			Assert.Equal(1, Count("[scene] Scene_EmptyLoading"));
			Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
			// State is read again here, so this is the new level's GameState and it starts
			// incomplete.
			Assert.False(State.levelComplete);
			Assert.Empty(Errors());
		}

		[Fact]
		public void LoseALevel()
		{
			Start(TrapLevel);
			run.Do("wait " + IntroTime);
			// One bunny walks into the fire trap. One loss is below the lost limit, so the level
			// goes on.
			TapHat(1, 2f);

			GameState state = State;
			Assert.Equal(1, state.lostBunnies);
			Assert.False(state.levelLost);
			// Each lost bunny is taken from the bank, and the hat's label shows the new bank
			// count.
			Assert.Equal(BunnyBank.INITIAL_BUNNY_COUNT - 1, BunnyBank.GetBunnyCount());
			// The lost counter shows two digits, so one loss reads "01".
			Assert.Equal("01", GameObject.Find("Canvas_InGame/LostBunnyCounter/LostBunniesBox/LostBunniesNumber").GetComponent<UnityEngine.UI.Text>().text);
			Assert.Equal((BunnyBank.INITIAL_BUNNY_COUNT - 1).ToString(), GameObject.Find("SpawnHat/BunnyBankCount").GetComponent<TextMesh>().text);

			// Two more losses make three, which reaches the limit. The level is lost and the game
			// pauses.
			TapHat(2, 2f);
			// The same GameState object is still in the scene, so the earlier reference sees the
			// new counts.
			Assert.Equal(3, state.lostBunnies);
			Assert.Equal(0, state.savedBunnies);
			Assert.True(state.levelLost);
			Assert.True(state.isPaused);
			Assert.Equal(3, ObscuredPrefs.GetInt("BUNNYLOSTTOLL", 0));
			Assert.Equal(BunnyBank.INITIAL_BUNNY_COUNT - 3, BunnyBank.GetBunnyCount());
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Lose-J"));
			Assert.False(HostRun.Shown("Canvas_InGame/Panel_Win-J"));
			// The fail event is logged once, and the level is not marked complete.
			Assert.Equal(1, Count("Progression Fail Circus:Sc_Level_02"));
			Assert.Equal(0, ObscuredPrefs.GetInt("2_complete", 0));
			Assert.Empty(Errors());

			// Restart reloads the level with fresh counts; the bank keeps its loss.
			TapButton("Canvas_InGame/Panel_Lose-J/Button_Restart");
			Engine.Run(0.5f);
			// The count is two because the level was loaded once at Start and once more by
			// Restart.
			Assert.Equal(2, Count("[scene] Sc_Level_02 (index 2)"));
			Assert.Equal(0, State.lostBunnies);
			Assert.False(State.levelLost);
			Assert.False(HostRun.Shown("Canvas_InGame/Panel_Lose-J"));
			Assert.Equal(BunnyBank.INITIAL_BUNNY_COUNT - 3, BunnyBank.GetBunnyCount());
		}

		[Fact]
		public void PauseResumeRestartAndBackToMenu()
		{
			Start(GoalLevel);
			run.Do("wait " + IntroTime);
			TapHat(1, 0.5f);
			// The only Player-tagged object at this point is the single bunny just released.
			Transform bunny = GameObject.FindGameObjectsWithTag("Player")[0].transform;

			TapButton("Canvas_InGame/Panel_Game/Button_Pause");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(State.isPaused);
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Pause-J"));
			float x = bunny.position.x;
			// Two seconds of frames pass at a time scale of 0, so the bunny's x must not change.
			Engine.Run(2f);
			Assert.Equal(x, bunny.position.x);

			TapButton("Canvas_InGame/Panel_Pause-J/Button_Resume");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(State.isPaused);
			Assert.False(HostRun.Shown("Canvas_InGame/Panel_Pause-J"));
			Engine.Run(0.5f);
			// At a time scale of 1 the bunny moves again within half a second.
			Assert.NotEqual(x, bunny.position.x);

			TapButton("Canvas_InGame/Panel_Game/Button_Pause");
			TapButton("Canvas_InGame/Panel_Pause-J/Button_Restart");
			Engine.Run(0.5f);
			Assert.Equal(2, Count("[scene] Sc_Level_01 (index 1)"));
			// Restart is tapped while the game is paused, yet the reloaded level must run at a
			// time scale of 1, not start frozen.
			Assert.Equal(1f, Time.timeScale);
			Assert.False(State.isPaused);
			Assert.Equal(0, State.onScreenBunnies);

			TapButton("Canvas_InGame/Panel_Game/Button_Pause");
			TapButton("Canvas_InGame/Panel_Pause-J/Button_Menu");
			// The menu is also reached from a paused game. Three seconds cover the loading scene,
			// and the time scale must come back as 1.
			Engine.Run(3f);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("Scene__LevelsMenu", SceneManager.GetActiveScene().name);
			Assert.Empty(Errors());
		}

		// ---- The rules they rest on ----

		[Fact]
		public void TargetZeroWinsOnlyByAFailedSequence()
		{
			Start(GoalLevel);
			GameState state = State;
			// With a target of 0, one save on its own does not complete the level.
			state.targetBunnies = 0;
			state.SaveBunnies(1);
			Engine.Run(2f);
			Assert.False(state.levelComplete);

			// Once the goal's sequence is marked as failed, the next save does complete the level.
			UnityEngine.Object.FindObjectOfType<Goal>().setSequenceHasFailed();
			state.SaveBunnies(1);
			Engine.Run(2f);
			Assert.True(state.levelComplete);
			Assert.Equal(1, ObscuredPrefs.GetInt("1_complete", 0));
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Win-J"));
		}

		[Fact]
		public void SavesBeforeTheWinScreenCompleteTheLevelOnce()
		{
			Start(GoalLevel);
			GameState state = State;
			// Five saves come in before the win screen appears. Completion, its analytics line and
			// the coin reward must each happen only once.
			for (int i = 0; i < 5; i++)
			{
				state.SaveBunnies(1);
			}
			Engine.Run(8f);
			Assert.True(state.levelComplete);
			Assert.Equal(1, Count("Progression Complete Circus:Sc_Level_01 score="));
			Assert.Equal(BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE, BunnyBank.getVirtualCurrencyCount());
		}

		[Fact]
		public void TheLostLimitLosesAndZeroTurnsItOff()
		{
			Start(GoalLevel);
			GameState state = State;
			// The limit on this level is three. The first two losses keep it going, and the third
			// loses it.
			state.LoseBunnies(1);
			state.LoseBunnies(1);
			Assert.False(state.levelLost);
			state.LoseBunnies(1);
			Assert.True(state.levelLost);
			Engine.Run(0.5f);
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Lose-J"));

			// A reload keeps the prefs but gives a fresh GameState, so the counts start at zero
			// again.
			Load(GoalLevel);
			state = State;
			// A limit of 0 switches the loss off: five losses are counted, but the level is not
			// lost.
			state.lostBunniesLimit = 0;
			state.LoseBunnies(5);
			Assert.Equal(5, state.lostBunnies);
			Assert.False(state.levelLost);
		}

		[Fact]
		public void SavesAndLossesAreIgnoredAfterTheResult()
		{
			Start(GoalLevel);
			GameState state = State;
			// Three losses in one call reach the limit at once.
			state.LoseBunnies(3);
			Assert.True(state.levelLost);
			// After the level is lost, further saves and losses leave both counts unchanged.
			state.SaveBunnies(3);
			state.LoseBunnies(1);
			Assert.Equal(0, state.savedBunnies);
			Assert.Equal(3, state.lostBunnies);
			Engine.Run(3f);
			Assert.False(state.levelComplete);

			Load(GoalLevel);
			state = State;
			// In the fresh level, three saves win it, and any save or loss after that is ignored.
			state.SaveBunnies(3);
			Engine.Run(2f);
			Assert.True(state.levelComplete);
			state.SaveBunnies(1);
			state.LoseBunnies(1);
			Assert.Equal(3, state.savedBunnies);
			Assert.Equal(0, state.lostBunnies);
		}

		[Fact]
		public void ALowerScoreKeepsTheStoredOne()
		{
			Start(GoalLevel);
			// A score of 100 is stored first. The reload then plays the level against that stored
			// record.
			ObscuredPrefs.SetFloat("LEVEL_SCORE_1", 100f);
			Load(GoalLevel);
			GameState state = State;
			// With the limit off, the two losses do not end the level.
			state.lostBunniesLimit = 0;
			state.LoseBunnies(2);
			state.SaveBunnies(3);
			Engine.Run(2f);
			// Three saves with two losses score 90, below the stored 100, so the stored value
			// stays.
			Assert.Equal(90, UnityEngine.Object.FindObjectOfType<LevelRecordingManager>().levelScore);
			Assert.Equal(100f, ObscuredPrefs.GetFloat("LEVEL_SCORE_1", 0f));
		}

		[Fact]
		public void AnEmptyMeterStillEndsTheWinScreen()
		{
			// A plain odd level (3 and 5 have treats: TutorialLevel).
			Start(7);
			GameState state = State;
			state.lostBunniesLimit = 0;
			state.LoseBunnies(20);
			state.SaveBunnies(3);
			Engine.Run(8f);
			Assert.Equal(0f, UnityEngine.Object.FindObjectOfType<UIManager_inGame>().HMpoints);
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Win-J/WinScreenStats/ResultsRibbon/Text_TryAgain"));
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Win-J/Panel_ShareControls"));
			// An empty meter pays no coins.
			Assert.Equal(0, BunnyBank.getVirtualCurrencyCount());
		}

		[Fact]
		public void TheFirstLevelShowsAFullMeter()
		{
			Start(GoalLevel);
			GameState state = State;
			state.LoseBunnies(1);
			state.SaveBunnies(3);
			Engine.Run(8f);
			// One loss puts the in-game meter at 95, but the win screen for this level still shows
			// a full meter and the Perfect ribbon.
			Assert.Equal(95f, UnityEngine.Object.FindObjectOfType<UIManager_inGame>().HMpoints);
			Assert.Equal(1f, UnityEngine.Object.FindObjectOfType<WinScreenStats>().happyMeterPoints);
			Assert.True(HostRun.Shown("Canvas_InGame/Panel_Win-J/WinScreenStats/ResultsRibbon/Text_Perfect"));
		}

		[Fact]
		public void AnEmptyBankStillEndsTheIntroAndOffersARefill()
		{
			Start(GoalLevel);
			// Taking away the whole count leaves the bank at zero. The reload then starts the
			// level with an empty bank.
			BunnyBank.ReduceToBunniesBank(BunnyBank.GetBunnyCount());
			Load(GoalLevel);
			run.Do("wait " + IntroTime);
			// The intro still finishes and turns on the spawner, even with no bank bunnies to
			// walk.
			Assert.True(UnityEngine.Object.FindObjectOfType<Spawner>().enabled);
			TapHat(1, 0.5f);
			// A tap with an empty bank releases no bunny. Instead it logs "Bank Account Zero" once
			// and brings up the reward panel.
			Assert.Equal(0, State.onScreenBunnies);
			Assert.Equal(1, Count("Bank Account Zero"));
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<RewardPanel>());
		}
	}
}

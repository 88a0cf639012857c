// Issue 9: the mini games of part 2 (Key Master, Bugs Swatter, Fruit Thrower, the platform-order
// game), each played from its scene with host input: the tutorial closed, the game played with
// taps, the end screen (crowd, score, best score saved under the scene's key, coins, analytics),
// then the pause menu. Then each game's own rules.
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	[Collection("engine")]
	public class MiniGamesPart2Tests : RunTests
	{
		void TapAt(Vector3 p)
		{
			run.Do("tapat " + p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		static int CoinRecords()
		{
			return StandIn.Records.Count(r => r.Contains("Resource Source currency=Coins"));
		}

		/// <summary>The end screen as every mini game shows it, the best score saved under the scene's key, one coin reward.</summary>
		static void AssertEndScreen(int number, string score, string crowdPose, int coins)
		{
			AssertEndScreen(score, crowdPose, coins);
			Assert.Equal(float.Parse(score), SavedBest(number));
			Assert.Equal(1, CoinRecords());
		}

		void BackToMenu()
		{
			run.Do("tap btn_Pause", "tap btn_Menu", "wait 4");
			Assert.Equal("Scene__LevelsMenu", run.SceneLoads().Last());
		}

		// ---- Key Master ----

		static Transform Key { get { return GameObject.Find("Key").transform; } }
		static Transform KeyHole { get { return GameObject.Find("KeyHole").transform; } }

		/// <summary>Waits until the bobbing key is level with the keyhole (or far from it), then taps.</summary>
		void Lunge(bool intoTheHole)
		{
			Assert.True(run.Until(() => intoTheHole ? Mathf.Abs(Key.position.y - KeyHole.position.y) < 0.2f : Mathf.Abs(Key.position.y - KeyHole.position.y) > 2f, 10f));
			run.Do("tapat 0 0", "wait 0.5");
		}

		[Fact]
		public void KeyMasterPlayedToTheEnd()
		{
			Play(run, MiniGamesPart2.KeyMaster);
			Lunge(true);
			Assert.Equal("1", Text("txtGameScore"));
			for (int i = 0; i < 3; i++)
			{
				Lunge(false);
			}
			run.Do("wait 1");
			AssertEndScreen(MiniGamesPart2.KeyMaster, "1", "Bunny_LowScore", NewBestCoins);
			AssertNoErrors();
			BackToMenu();
		}

		[Fact]
		public void KeyMasterHitMovesTheHoleAndSpeedsUpAMissBreaksAKey()
		{
			run.Start(Scene(MiniGamesPart2.KeyMaster));
			run.Do("wait 0.5", "tapat 0 0", "wait 0.5");
			Assert.Equal(MiniGamesPart2.KeyX, Key.position.x);	// no lunge while the tutorial is up
			run.Do("tap btn_TutorialPlay", "wait 1.2");
			GameManager_OD gm = Find<GameManager_OD>();

			float holeBefore = KeyHole.position.y;
			Lunge(true);
			Assert.Equal(1, gm.currentRound);
			Assert.True(Mathf.Abs(KeyHole.position.y - holeBefore) >= 3f);
			Assert.Contains(Engine.Log, l => l.StartsWith("Setting speed at 1.476"));
			Assert.Equal(MiniGamesPart2.KeyX, Key.position.x);	// back after the lunge

			Lunge(false);
			Assert.Equal(1, gm.currentRound);
			Assert.Equal(2, gm.numberOfKeyLeft);
			Assert.False(HostRun.Shown("Key_On_01"));
			Assert.True(HostRun.Shown("Key_Off_01"));
			Assert.False(HostRun.Shown("WinScreen"));

			// A second game that does not beat the best: the base coins only, the best kept.
			Lunge(false);
			Lunge(false);
			Assert.True(HostRun.Shown("WinScreen"));
			run.Do("tap btn_Pause", "tap btn_Restart", "wait 0.5", "tap btn_TutorialPlay", "wait 1.2");
			for (int i = 0; i < 3; i++)
			{
				Lunge(false);
			}
			Assert.True(HostRun.Shown("WinScreen"));
			Assert.Equal("0", Text("txtScore"));
			Assert.True(HostRun.Shown("HighScore"));
			Assert.Equal("1", Text("txtHighScore"));
			Assert.Equal(1f, SavedBest(MiniGamesPart2.KeyMaster));
			Assert.Equal(NewBestCoins + PlainCoins, BunnyBank.getVirtualCurrencyCount());
			AssertNoErrors();
		}

		// ---- Bugs Swatter ----

		static Lice_BL LiveFly()
		{
			return Object.FindObjectsOfType<Lice_BL>().FirstOrDefault(f => f.isBugActive && f.gameObject.activeInHierarchy);
		}

		[Fact]
		public void BugsSwatterPlayedToTheEnd()
		{
			Play(run, MiniGamesPart2.BugsSwatter);
			Assert.Equal(3, Object.FindObjectsOfType<Lice_BL>().Length);
			TapAt(LiveFly().transform.position);
			Assert.Equal("1", Text("txtGameScore"));
			Assert.True(run.Until(() => HostRun.Shown("WinScreen"), 30f));
			Assert.True(HostRun.Shown("Sting_03"));
			run.Do("wait 1");
			AssertEndScreen(MiniGamesPart2.BugsSwatter, "1", "Bunny_LowScore", NewBestCoins);
			AssertNoErrors();

			// No fly comes after the end.
			int flies = Object.FindObjectsOfType<Lice_BL>().Length;
			run.Do("wait 10");
			Assert.Equal(flies, Object.FindObjectsOfType<Lice_BL>().Length);
			BackToMenu();
		}

		[Fact]
		public void BugsSwatterGetsFasterEverySixSwatsAndItsRespawnDelayStaysPositive()
		{
			Play(run, MiniGamesPart2.BugsSwatter);
			GameManager_BL gm = Find<GameManager_BL>();
			for (int swats = 0; swats < 6; swats++)
			{
				Assert.True(run.Until(() => LiveFly() != null, 5f));
				TapAt(LiveFly().transform.position);
			}
			Assert.Equal(6, gm.numberOfLice);
			Assert.Equal(1.25f, Lice_BL.difficulty);
			Assert.Equal(3, gm.numberOfStingsLeft);

			for (int i = 0; i < 200; i++)
			{
				gm.DestroyedLice();
			}
			float min = (float)typeof(GameManager_BL).GetField("randomTimeMin", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gm);
			float max = (float)typeof(GameManager_BL).GetField("randomTimeMax", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gm);
			Assert.True(min > 0f && max > min, min + " " + max);
			AssertNoErrors();
		}

		// ---- Fruit Thrower ----

		static bool LifeShown(int n)
		{
			return HostCommands.Named("Life_0" + n).GetComponent<Image>().enabled;
		}

		static Transform Bunny { get { return GameObject.Find("BunnyTarget").transform; } }

		/// <summary>Throws at distance d from the middle, on the side away from the bunny; returns the points it scored.</summary>
		int ThrowAwayFromTheBunny(float d)
		{
			int before = int.Parse(Text("txtGameScore"));
			Vector3 away = -Bunny.position.normalized;
			TapAt(away * d);
			run.Do("wait 1");
			return int.Parse(Text("txtGameScore")) - before;
		}

		[Fact]
		public void FruitThrowerPlayedToTheEnd()
		{
			Play(run, MiniGamesPart2.FruitThrower);
			Assert.True(HostRun.Shown("Target"));
			Assert.False(HostRun.Shown("btn_Play"));
			Assert.Equal(5, ThrowAwayFromTheBunny(0f));
			Assert.True(run.Until(() => HostRun.Shown("WinScreen"), 40f));
			run.Do("wait 3");
			AssertEndScreen(MiniGamesPart2.FruitThrower, "5", "Bunny_LowScore", NewBestCoins);
			Assert.True(LifeShown(3));	// running out of time ends it once, costing no life
			Assert.False(HostRun.Shown("Target"));
			AssertNoErrors();
			BackToMenu();
		}

		[Fact]
		public void FruitThrowerRingsScoreFiveToOneTheBunnyCostsALifeAClockAddsTime()
		{
			Play(run, MiniGamesPart2.FruitThrower);
			Assert.Equal(5, ThrowAwayFromTheBunny(0f));
			Assert.Equal(4, ThrowAwayFromTheBunny(0.8f));
			Assert.Equal(3, ThrowAwayFromTheBunny(1.3f));
			Assert.Equal(2, ThrowAwayFromTheBunny(1.8f));
			Assert.Equal(1, ThrowAwayFromTheBunny(2.3f));
			Assert.Equal(0, ThrowAwayFromTheBunny(2.9f));

			// A clock (one comes every 5 s) adds 3 s.
			Find<RotateTarget>().Stop();
			Assert.True(run.Until(() => Object.FindObjectOfType<TimeBoostCollision>() != null, 6f));
			run.Do("wait 0.1");
			Vector3 clock = Object.FindObjectOfType<TimeBoostCollision>().transform.position;
			float timeBefore = float.Parse(Text("txtTimer"));
			TapAt(new Vector3(clock.x, clock.y, 0f));
			run.Do("wait 1");
			Assert.Equal(1, Find<TargetTimeRunner>().totalCount);
			Assert.InRange(float.Parse(Text("txtTimer")), timeBefore + 1.5f, timeBefore + 2.5f);

			// The bunny costs a life each time (no points); the third ends the game.
			int score = int.Parse(Text("txtGameScore"));
			TapAt(Bunny.position);
			run.Do("wait 1");
			Assert.False(LifeShown(3));
			Assert.True(LifeShown(2));
			Assert.Equal(score, int.Parse(Text("txtGameScore")));
			Assert.False(HostRun.Shown("WinScreen"));
			for (int i = 0; i < 2; i++)
			{
				TapAt(Bunny.position);
				run.Do("wait 1");
			}
			Assert.True(HostRun.Shown("WinScreen"));
			Assert.Equal(score.ToString(), Text("txtScore"));
			run.Do("wait 3");
			Assert.Equal(1, CoinRecords());
			AssertNoErrors();
		}

		// ---- The platform-order game ----

		static GameManager_PA PA { get { return Find<GameManager_PA>(); } }

		/// <summary>Waits for the round's layout; its order.</summary>
		int[] NextLayout()
		{
			Assert.True(run.Until(() => PA.isClockOn && PA.myCurrentLevel != null, 5f));
			return PA.currentLevelNeededValues.neededResult;
		}

		void TapPlatform(int value)
		{
			run.Do("tap Platform_" + value);
		}

		void PlayRound()
		{
			foreach (int value in NextLayout())
			{
				TapPlatform(value);
			}
		}

		void TapWrongPlatform()
		{
			int[] order = NextLayout();
			TapPlatform(order[0] == 1 ? 2 : 1);
			run.Do("wait 0.1");
		}

		[Fact]
		public void PlatformOrderPlayedToTheEnd()
		{
			Play(run, MiniGamesPart2.PlatformOrder);
			PlayRound();
			Assert.Equal("1", Text("txtGameScore"));
			for (int i = 0; i < 3; i++)
			{
				TapWrongPlatform();
			}
			run.Do("wait 1");
			AssertEndScreen(MiniGamesPart2.PlatformOrder, "1", "Bunny_LowScore", NewBestCoins);
			AssertNoErrors();
			BackToMenu();
		}

		[Fact]
		public void PlatformOrderChecksTheOrderAgainstTheRoundClockAndGetsHarder()
		{
			Play(run, MiniGamesPart2.PlatformOrder);
			// Right first platform, wrong second: a bunny lost, the slot back to the first.
			int[] order = NextLayout();
			TapPlatform(order[0]);
			Assert.Equal(1, PA.currentResultSlot);
			TapPlatform(order[2]);
			Assert.Equal(2, PA.numberOfBunniesLeft);
			Assert.Equal(0, PA.currentResultSlot);
			Assert.False(HostRun.Shown("BunnyHappy_01"));
			Assert.Equal(0, PA.numberOfRounds);

			// The round clock running out costs a bunny too.
			NextLayout();
			run.Do("wait 10.2");
			Assert.Equal(1, PA.numberOfBunniesLeft);

			// Three easy rounds, then "Harder!" and four platforms.
			for (int round = 0; round < 3; round++)
			{
				Assert.Equal(3, NextLayout().Length);
				PlayRound();
			}
			Assert.Equal(3, PA.numberOfRounds);
			Assert.True(run.Until(() => HostRun.Shown("txtHarder"), 2f));
			Assert.Equal(4, NextLayout().Length);
			Assert.False(HostRun.Shown("WinScreen"));
			AssertNoErrors();
		}

		[Fact]
		public void AdvancedRandomWithOneValueReturnsIt()
		{
			run.Start(Scene(MiniGamesPart2.PlatformOrder));
			for (int i = 0; i < 4; i++)
			{
				Assert.Equal(0, AdvancedRandom.Range(0, 1));
			}
			int first = AdvancedRandom.Range(0, 2);
			Assert.Equal(1 - first, AdvancedRandom.Range(0, 2));
		}
	}
}

// Issue 10: the boss levels, the ring master's colour-sequence fight, played from the boss scene
// with host input (the colour buttons tapped, simulated time): beat him, lose to him, then the
// rules those rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
	[Collection("engine")]
	public class BossTests : RunTests
	{
		const string Boss1 = "13";			// Sc_BossLevel_01: the barrel drops at once
		const string Boss2 = "28";			// Sc_BossLevel_02: the barrel button
		static SequenceGameController Controller { get { return UnityEngine.Object.FindObjectOfType<SequenceGameController>(); } }
		static DieByBarrels Boss { get { return UnityEngine.Object.FindObjectOfType<DieByBarrels>(); } }

		static readonly Dictionary<SequenceGameController.Key, string> ButtonOf = new Dictionary<SequenceGameController.Key, string>
		{
			{ SequenceGameController.Key.A, "Button_Blue" },
			{ SequenceGameController.Key.B, "Button_Green" },
			{ SequenceGameController.Key.X, "Button_Red" },
			{ SequenceGameController.Key.Y, "Button_Yellow" },
		};

		/// <summary>Boots the scene and waits out the intro, until the first round is on.</summary>
		void Start(string scene)
		{
			run.Start(scene);
			WaitRound(BossScene.IntroTime + 1f);
		}

		/// <summary>Until a round is on, and one frame more (its indicators have started).</summary>
		void WaitRound(float maxSeconds)
		{
			Assert.True(run.Until(RoundOn, maxSeconds));
			Engine.Frame();
		}

		static bool RoundOn()
		{
			SequenceGameController c = Controller;
			return c != null && !c.paused && c.sequence != null && c.sequence.Count > 0 && c.timeRemaining > 0f;
		}

		/// <summary>Taps the colour buttons in the order the round shows.</summary>
		void PlayRound()
		{
			foreach (SequenceGameController.Key key in Controller.sequence.ToList())
			{
				run.Do("tap " + ButtonOf[key]);
			}
		}

		static string WrongButton()
		{
			SequenceGameController.Key head = Controller.sequence[0];
			return ButtonOf.First(b => b.Key != head).Value;
		}

		static int HeartsShown()
		{
			return Enumerable.Range(1, 4).Count(i => HostRun.Shown("Canvas_Boss/Hearts/Heart_" + i));
		}

		static int MapCount()
		{
			return (int)typeof(MapMovementManager).GetField("count", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		}

		static int Count(string logged)
		{
			return Engine.Log.Count(line => line == logged);
		}

		// ---- The jobs ----

		[Fact]
		public void BeatTheBoss()
		{
			Start(Boss1);
			Assert.Equal(0, MapCount());
			int hearts = BossScene.Hearts(1);
			Assert.Equal(hearts, HeartsShown());
			for (int round = 0; round < hearts; round++)
			{
				// Each round is one key longer than the last.
				Assert.Equal(round, Controller.level);
				Assert.Equal(3 + round, Controller.sequence.Count);
				PlayRound();
				Assert.True(run.Until(() => Boss == null || Boss.hp == hearts - round - 1, 3f));
				if (round < hearts - 1)
				{
					WaitRound(3f);
					run.Do("wait 2");
					Assert.Equal(hearts - round - 1, HeartsShown());
				}
			}

			Assert.True(run.Until(() => HostRun.Shown("Canvas_Boss/Panel_Win"), 3f));
			Assert.Null(GameObject.Find("bossLvl_RingMaster"));
			Assert.False(HostRun.Shown("Canvas_Boss/Panel_Lose"));
			Assert.True(Controller.paused);
			Assert.Equal(100f, ObscuredPrefs.GetFloat("LEVEL_SCORE_13", 0f));
			Assert.Contains(Achievement("BOSS_01"), StandIn.Records);
			run.Do("wait 3");
			Assert.Equal(1, Count("Win"));
			// The killing barrel, falling on, starts no round behind the win panel.
			Assert.Empty(Controller.sequence);
			Assert.Equal(0, GameObject.Find("Canvas_Boss/SequenceGame").transform.childCount);
			Assert.Empty(Errors());

			run.Do("tap Canvas_Boss/Panel_Win/Button_Next", "wait 3");
			Assert.Equal("Scene_EnvTransition_01", Application.loadedLevelName);
		}

		[Fact]
		public void LoseToTheBoss()
		{
			Start(Boss1);
			Vector3 start = GameObject.Find("bossLvl_RingMaster").transform.position;
			// Three rounds run out of time; after each the boss walks one node down to the bunny.
			for (int round = 0; round < 3; round++)
			{
				run.Do("wait " + (Controller.times[0] + 0.5f).ToString(System.Globalization.CultureInfo.InvariantCulture));
				Assert.Equal(round + 1, Count("OnLevelFailed"));
				if (round < 2)
				{
					WaitRound(3f);
				}
			}
			Assert.True(run.Until(() => HostRun.Shown("Canvas_Boss/Panel_Lose"), 3f));
			Assert.True(GameObject.Find("bossLvl_RingMaster").transform.position.y < start.y - 3f);
			Assert.True(Controller.paused);
			Assert.Equal(1, Count("Lose"));
			Assert.True(GameObject.Find("Bunny").GetComponent<Animator>().GetBool("Lose"));
			Assert.Equal(0f, ObscuredPrefs.GetFloat("LEVEL_SCORE_13", 0f));
			run.Do("wait 3");
			Assert.False(HostRun.Shown("Canvas_Boss/Panel_Win"));

			// Restart: the boss scene again, from the top.
			run.Do("tap Canvas_Boss/Panel_Lose/Button_Restart", "wait 0.5");
			Assert.Equal(2, run.SceneLoads().Count(s => s == "Sc_BossLevel_01"));
			Assert.False(HostRun.Shown("Canvas_Boss/Panel_Lose"));
			Assert.Equal(start, GameObject.Find("bossLvl_RingMaster").transform.position);

			// Lose again, then back to the menu.
			for (int round = 0; round < 3; round++)
			{
				run.Do("wait 9");
			}
			Assert.True(HostRun.Shown("Canvas_Boss/Panel_Lose"));
			run.Do("tap Canvas_Boss/Panel_Lose/Button_Menu", "wait 3");
			Assert.Equal("Scene__LevelsMenu", Application.loadedLevelName);
			Assert.Empty(Errors());
		}

		// ---- The rules they rest on ----

		[Fact]
		public void AWrongKeyIsOnlyAMissAndTheRightOnesCompleteTheRound()
		{
			Start(Boss1);
			List<SequenceGameController.Key> shown = Controller.sequence.ToList();
			run.Do("tap " + WrongButton());
			Assert.Equal(shown, Controller.sequence);
			Assert.Equal("sfx_WrongButton", Controller.GetComponent<AudioSource>().clip.name);
			Assert.Equal(0, Count("OnLevelFailed"));
			Assert.Equal(shown.Count, GameObject.Find("Canvas_Boss/SequenceGame").transform.childCount);

			run.Do("tap " + ButtonOf[shown[0]]);
			Assert.Equal(shown.Skip(1), Controller.sequence);
			Assert.Equal("sfx_RightButton", Controller.GetComponent<AudioSource>().clip.name);
			run.Do("wait 0.5");
			Assert.Equal(shown.Count - 1, GameObject.Find("Canvas_Boss/SequenceGame").transform.childCount);

			PlayRound();
			Assert.Equal(1, Count("OnLevelComplete"));
			Assert.True(HostRun.Shown("Canvas_Boss/Popup_SequenceComplete"));
			Assert.NotNull(GameObject.Find("Barrel(Clone)"));
			Assert.True(GameObject.Find("Bunny").GetComponent<Animator>().GetBool("Win"));
			// Presses between rounds count for nothing.
			run.Do("tap Button_Blue");
			Assert.Equal(1, Count("OnLevelComplete"));

			// The barrel hits: a heart less, the pop-up hides and the next round begins.
			Assert.True(run.Until(() => Boss.hp == 2, 2f));
			WaitRound(1f);
			Assert.False(HostRun.Shown("Canvas_Boss/Popup_SequenceComplete"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void AFailedRoundKeepsItsSizeAndTurnsTheButtonsBackOn()
		{
			Start(Boss1);
			run.Do("wait 5.5");
			Assert.Equal(1, Count("OnLevelFailed"));
			Assert.True(HostRun.Shown("Canvas_Boss/Popup_SequenceFailed"));
			Assert.False(GameObject.Find("Button_Blue").GetComponent<UnityEngine.UI.Button>().interactable);

			// The boss walks to the first node, then the same round size starts again.
			WaitRound(3f);
			Assert.Equal(GameObject.Find("PathNode_1").transform.position, GameObject.Find("bossLvl_RingMaster").transform.position);
			Assert.Equal(0, Controller.level);
			Assert.Equal(3, Controller.sequence.Count);
			Assert.True(GameObject.Find("Button_Blue").GetComponent<UnityEngine.UI.Button>().interactable);
			Assert.False(HostRun.Shown("Canvas_Boss/Popup_SequenceFailed"));
			Assert.Equal(3, Boss.hp);

			// A barrel still hits him where he stands, and the next round is harder.
			PlayRound();
			Assert.True(run.Until(() => Boss.hp == 2, 3f));
			WaitRound(1f);
			Assert.Equal(1, Controller.level);
			Assert.Equal(4, Controller.sequence.Count);
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheHeartsCountDownToOneWin()
		{
			Start(Boss1);
			// Two rounds played back to back: the second barrel lands while the first heart still
			// shrinks, and takes its own heart.
			PlayRound();
			Assert.True(run.Until(() => Boss.hp == 2, 2f));
			WaitRound(1f);
			PlayRound();
			Assert.True(run.Until(() => Boss.hp == 1, 2f));
			run.Do("wait 2.5");
			Assert.Equal(1, HeartsShown());
			Assert.False(HostRun.Shown("Canvas_Boss/Panel_Win"));

			// The last heart wins. A barrel that lands on the dying boss, and one that falls after
			// he is gone, neither win again nor fail.
			WaitRound(1f);
			PlayRound();
			GameObject drop = GameObject.Find("BarrelDrop");
			drop.SendMessage("DoInstantiation");
			Assert.True(run.Until(() => Boss.hp == 0, 2f));
			run.Do("wait 3");
			Assert.True(HostRun.Shown("Canvas_Boss/Panel_Win"));
			drop.SendMessage("DoInstantiation");
			run.Do("wait 4");
			Assert.Equal(1, Count("Win"));
			Assert.Null(GameObject.Find("Barrel(Clone)"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void ABarrelThatMissesStillStartsTheNextRound()
		{
			Start(Boss1);
			PlayRound();
			GameObject.Find("bossLvl_RingMaster").transform.position = new Vector3(5f, 2f, 0f);
			WaitRound(4f);
			Assert.Null(GameObject.Find("Barrel(Clone)"));
			Assert.Equal(3, Boss.hp);
			Assert.Equal(1, Controller.level);
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheBarrelButtonDropsTheBarrelAndShufflesTheButtons()
		{
			Start(Boss2);
			Assert.Equal(1, MapCount());
			Vector3 blue = GameObject.Find("Button_Blue").transform.localPosition;
			// Hidden at scale 0, the barrel button takes no tap.
			HostCommands.Run("tap Button_Barrel");
			Assert.Null(GameObject.Find("Barrel(Clone)"));
			PlayRound();
			run.Do("wait 1.5");
			Assert.Equal(1.925f, GameObject.Find("Button_Barrel").transform.localScale.x, 3);
			Assert.Equal(0f, GameObject.Find("Button_Blue").transform.localScale.x, 3);
			Assert.Null(GameObject.Find("Barrel(Clone)"));
			Assert.False(HostRun.Shown("Canvas_Boss/Popup_SequenceComplete"));

			run.Do("tap Button_Barrel");
			Assert.NotNull(GameObject.Find("Barrel(Clone)"));
			Assert.True(run.Until(() => Boss.hp == 2, 2f));
			WaitRound(1f);
			run.Do("wait 3");
			Assert.Equal(0f, GameObject.Find("Button_Barrel").transform.localScale.x, 3);
			Assert.True(GameObject.Find("Button_Blue").transform.localScale.x >= 1.925f - 1e-4f);
			Assert.NotEqual(blue, GameObject.Find("Button_Blue").transform.localPosition);
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheBossTakesTheBranchNoBarrelBlocks()
		{
			Start(Boss1);
			GameObject boss = GameObject.Find("bossLvl_RingMaster");
			boss.transform.position = GameObject.Find("PathNode_2").transform.position;
			PathNode[] fork = GameObject.Find("PathNode_2").GetComponent<PathNode>().links;
			SimpleDecision decision = boss.GetComponent<SimpleDecision>();
			GameObject template = GameObject.Find("BarrelDrop").GetComponent<Instantiator>().template.gameObject;
			GameObject barrel = UnityEngine.Object.Instantiate(template, new Vector3(-3f, -2.5f, 0f), Quaternion.identity);
			barrel.GetComponent<Rigidbody2D>().gravityScale = 0f;
			run.Do("wait 0.1");
			Assert.Equal("PathNode_2R", decision.Decide(fork).name);
			barrel.transform.position = new Vector3(3f, -2.5f, 0f);
			Assert.Equal("PathNode_2L", decision.Decide(fork).name);
		}

		[Fact]
		public void PauseStopsTheClockAndResumeGoesOn()
		{
			Start(Boss1);
			run.Do("tap Button_Pause");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(HostRun.Shown("Canvas_Boss/Panel_Pause"));
			float left = Controller.timeRemaining;
			run.Do("wait 10");
			Assert.Equal(left, Controller.timeRemaining);
			Assert.Equal(0, Count("OnLevelFailed"));

			run.Do("tap Canvas_Boss/Panel_Pause/Button_Resume", "wait 1");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(HostRun.Shown("Canvas_Boss/Panel_Pause"));
			Assert.True(Controller.timeRemaining < left);
			Assert.Empty(Errors());
		}
	}
}

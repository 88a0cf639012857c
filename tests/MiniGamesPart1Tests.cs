// Issue 8: the mini games of part 1 (Feed Me, Ticket Slasher, Whack Crocs, Honk Away, Whipped
// Bunny), each played from its scene with host input: the tutorial closed, the game played with
// taps and swipes, the end screen (crowd, score, best score saved under the scene's key, coins,
// analytics), then restart or the levels menu through the pause menu. Then each game's own rules.
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	[Collection("engine")]
	public class MiniGamesPart1Tests : HostTests
	{
		// ---- Feed Me ----

		static void FeedRight(HostRun run, GameManager_KBH gm)
		{
			Assert.True(run.Until(() => gm.isRoundActive, 5f));
			run.Do("tap Food_" + gm.randomFoodNumber);
		}

		static void FeedWrong(HostRun run, GameManager_KBH gm)
		{
			Assert.True(run.Until(() => gm.isRoundActive, 5f));
			Button_KBH wrong = Object.FindObjectsOfType<Button_KBH>().First(b => b.myFoodNumber != gm.randomFoodNumber);
			run.Do("tap " + wrong.name);
		}

		[Fact]
		public void FeedMeIsPlayedToTheEndScreenAndRestartedWithAnAd()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.FeedMe);
				GameManager_KBH gm = Find<GameManager_KBH>();
				Assert.True(gm.isGameActive);
				Assert.Equal(1f, Time.timeScale);
				for (int i = 0; i < 3; i++)
				{
					FeedRight(run, gm);
				}
				Assert.Equal("3", Text("txtGameScore"));

				// Three wrong foods: the three bunnies are gone and the end screen shows.
				for (int i = 0; i < 3; i++)
				{
					FeedWrong(run, gm);
				}
				run.Do("wait 1");
				AssertEndScreen("3", "Bunny_LowScore", NewBestCoins);
				Assert.True(HostRun.Shown("txtNewHighScore"));
				Assert.Equal(3f, SavedBest(MiniGamesPart1.FeedMe));
				run.Do("wait 3");
				Assert.Equal(NewBestCoins.ToString(), Text("txtCoinsCurrency"));

				// Restart through the pause menu: the new best asks for the static ad.
				run.Do("tap btn_Pause", "tap btn_Restart", "wait 0.5");
				Assert.Contains(StandIn.Records, r => r.StartsWith("[Ads] Show("));
				Assert.Equal(new[] { Scene(1), Scene(1) }, run.SceneLoads());
				Assert.True(HostRun.Shown("Panel_TutorialIntro"));
				AssertNoErrors();
			}
		}

		[Fact]
		public void FeedMeRightFoodFeedsWrongFoodAndTheClockCostABunny()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.FeedMe);
				GameManager_KBH gm = Find<GameManager_KBH>();

				// Five buttons of eight are shown, and the thought is one of them.
				Assert.Equal(5, Object.FindObjectsOfType<Button_KBH>().Length);
				Assert.True(run.Until(() => gm.isRoundActive, 3f));
				Assert.True(HostRun.Shown("FoodThought_" + gm.randomFoodNumber));
				Assert.True(HostRun.Shown("Food_" + gm.randomFoodNumber));

				FeedRight(run, gm);
				Assert.Equal(1, gm.myScore);
				Assert.Equal(3, gm.numberOfBunniesLeft);
				Assert.True(HostRun.Shown("BunnyHappyFace"));

				FeedWrong(run, gm);
				Assert.Equal(1, gm.myScore);
				Assert.Equal(2, gm.numberOfBunniesLeft);
				Assert.True(HostRun.Shown("BunnySadFace"));
				Assert.False(HostRun.Shown("BunnyLife_1"));

				// The round clock (3 s) running out costs exactly one bunny.
				Assert.True(run.Until(() => gm.isRoundActive, 3f));
				run.Do("wait 2.5");
				Assert.Equal(2, gm.numberOfBunniesLeft);
				Assert.True(gm.clockDial.fillAmount < 0.3f);
				run.Do("wait 0.6");
				Assert.Equal(1, gm.numberOfBunniesLeft);
				Assert.False(HostRun.Shown("BunnyLife_2"));
			}
		}

		[Fact]
		public void FeedMeStartsWhenTheTutorialFadeEndsInAPause()
		{
			using (HostRun run = new HostRun())
			{
				run.Start(Scene(MiniGamesPart1.FeedMe));
				run.Do("wait 0.5", "tap btn_TutorialPlay", "tap btn_Pause", "wait 1.2");
				Assert.True(Find<GameManager_KBH>().isGameActive);
			}
		}

		[Fact]
		public void FeedMeGetsFasterAndReshufflesAtFiveFed()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.FeedMe);
				GameManager_KBH gm = Find<GameManager_KBH>();
				for (int i = 0; i < 4; i++)
				{
					FeedRight(run, gm);
				}
				Assert.Equal(3f, gm.clockTime);
				FeedRight(run, gm);
				Assert.True(HostRun.Shown("txtFaster"));
				Assert.Equal(2.4f, gm.clockTime, 3);
				run.Do("wait 2.1");
				Assert.False(HostRun.Shown("txtFaster"));
				Assert.Equal(5, Object.FindObjectsOfType<Button_KBH>().Length);
				Assert.Equal(0, gm.scoreForDifficulty);
			}
		}

		// ---- Ticket Slasher ----

		static void Swipe(HostRun run)
		{
			run.Do("drag TicketDetector 4 0");
		}

		[Fact]
		public void TicketSlasherEndsOnASwipeWhileWatchedAndGoesBackToTheMenu()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.TicketSlasher);
				GameManager_TS gm = Find<GameManager_TS>();
				RingMaster_TS ringMaster = Find<RingMaster_TS>();
				Assert.True(gm.isGameActive);

				// Five slashes while he looks away (the fifth slices the second group's first ticket).
				for (int i = 0; i < 5; i++)
				{
					Assert.True(run.Until(() => !ringMaster.isRMWatching && HostRun.Shown("RingMasterNotWatching"), 10f));
					Swipe(run);
					run.Do("wait 0.1");
				}
				Assert.Equal("5", Text("txtGameScore"));
				Assert.False(HostRun.Shown("WinScreen"));

				Assert.True(run.Until(() => ringMaster.isRMWatching, 10f));
				Swipe(run);
				run.Do("wait 0.5");
				Assert.True(HostRun.Shown("RingMasterWatching"));
				AssertEndScreen("5", "Bunny_StandardScore", NewBestCoins);
				Assert.Equal(5f, SavedBest(MiniGamesPart1.TicketSlasher));

				run.Do("tap btn_Pause");
				Assert.Equal(0f, Time.timeScale);
				run.Do("tap btn_Menu");
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene__LevelsMenu", 10f));
				Assert.Equal(new[] { Scene(2), "Scene_EmptyLoading", "Scene__LevelsMenu" }, run.SceneLoads());
				Assert.Equal(1f, Time.timeScale);
				AssertNoErrors();
			}
		}

		[Fact]
		public void TicketSlasherRemovesSlashedTicketsAndRefillsTheRow()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.TicketSlasher);
				RingMaster_TS ringMaster = Find<RingMaster_TS>();
				Assert.Equal(4, Object.FindObjectsOfType<Ticket_TS>().Length);

				Assert.True(run.Until(() => !ringMaster.isRMWatching && HostRun.Shown("RingMasterNotWatching"), 10f));
				Swipe(run);
				run.Do("wait 0.1");
				Assert.Equal(1, Find<TicketDetector_TS>().ticketSlashedCounter);
				// The slash animation ends with SelfDestory: the ticket goes.
				run.Do("wait 0.6");
				Assert.Equal(3, Object.FindObjectsOfType<Ticket_TS>().Length);

				// After four, a new group of four comes in at the detector.
				for (int i = 0; i < 3; i++)
				{
					Assert.True(run.Until(() => !ringMaster.isRMWatching && HostRun.Shown("RingMasterNotWatching"), 10f));
					Swipe(run);
					run.Do("wait 0.1");
				}
				run.Do("wait 0.6");
				Assert.Equal(4, Find<GameManager_TS>().ticketsSlashed);
				Assert.Equal(4, Object.FindObjectsOfType<Ticket_TS>().Length);
				Assert.Contains(Object.FindObjectsOfType<Ticket_TS>(), t => Mathf.Abs(t.transform.position.x - MiniGamesPart1.TicketPoint.x) < 0.01f);
			}
		}

		// ---- Whack Crocs ----

		/// <summary>A raised target of the kind, alone in its hat (a tap on a hat reaches its topmost target).</summary>
		static Target_WAM Raised(bool croc)
		{
			return Object.FindObjectsOfType<Target_WAM>().FirstOrDefault(t => t.isActive && (croc ? t.isCroc : t.isBunny) && t.GetComponent<BoxCollider2D>().enabled && t.myHat.HatContents.Count(c => c.GetComponent<BoxCollider2D>().enabled) == 1);
		}

		[Fact]
		public void WhackCrocsRunsOutOfTimeToTheEndScreen()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.WhackCrocs);
				GameManager_WAM gm = Find<GameManager_WAM>();
				Assert.True(gm.isGameActive);
				run.Do("wait 1");
				Assert.Equal(gm.Clock, float.Parse(Text("txtTimer"), System.Globalization.CultureInfo.InvariantCulture), 1);
				Assert.True(gm.Clock < 29.1f);

				// Whack three crocs as they come up.
				for (int i = 0; i < 3; i++)
				{
					Target_WAM croc = null;
					Assert.True(run.Until(() => (croc = Raised(true)) != null, 10f));
					run.Do("tap " + croc.name);
				}
				Assert.Equal("3", Text("txtGameScore"));

				Assert.True(run.Until(() => !gm.isGameActive, 40f));
				Assert.True(gm.Clock <= 0f);
				run.Do("wait 1");
				AssertEndScreen("3", "Bunny_LowScore", NewBestCoins);
				Assert.Equal(3f, SavedBest(MiniGamesPart1.WhackCrocs));
				AssertNoErrors();
				// Every raised target went down again, though hats were raised by the loop and
				// by their own timers at once.
				run.Do("wait 5");
				Assert.DoesNotContain(Object.FindObjectsOfType<Target_WAM>(), t => t.isActive || t.GetComponent<BoxCollider2D>().enabled);
			}
		}

		[Fact]
		public void WhackCrocsCrocWinsTimeBunnyLosesTimeAndABunny()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.WhackCrocs);
				GameManager_WAM gm = Find<GameManager_WAM>();

				Target_WAM croc = null;
				Assert.True(run.Until(() => (croc = Raised(true)) != null, 10f));
				float before = gm.Clock;
				run.Do("tap " + croc.name);
				Assert.Equal(1, gm.myScore);
				Assert.InRange(gm.Clock, before + 1.4f, before + 1.5f);
				Assert.True(croc.myHat.greenCross.activeSelf);
				Assert.False(croc.isActive);

				// Tapping a bunny: a bunny and six seconds lost; three bunnies end the game early.
				for (int lost = 1; lost <= 3; lost++)
				{
					Target_WAM bunny = null;
					Assert.True(run.Until(() => (bunny = Raised(false)) != null, 20f));
					before = gm.Clock;
					run.Do("tap " + bunny.name);
					Assert.Equal(3 - lost, gm.numberOfBunniesLeft);
					Assert.False(HostRun.Shown("BunnyLife_" + lost));
					if (lost < 3)
					{
						Assert.InRange(gm.Clock, before - 6.1f, before - 5.9f);
						Assert.True(gm.isGameActive);
					}
				}
				Assert.False(gm.isGameActive);
				Assert.True(gm.Clock > 0f);
				Assert.True(HostRun.Shown("WinScreen"));
				Assert.Equal(1f, SavedBest(MiniGamesPart1.WhackCrocs));
			}
		}

		[Fact]
		public void WhackCrocsGameLoopRaisesHatsAndShowsFasterAtTheMediumScore()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.WhackCrocs);
				GameManager_WAM gm = Find<GameManager_WAM>();
				// The loop raises hats before any hat's own timer (at least 2 s + 1 s) can.
				run.Do("wait 1.5");
				Assert.Contains(Object.FindObjectsOfType<Target_WAM>(), t => t.isActive);

				gm.myScore = gm.mediumDifficultyStartScore;
				Assert.True(run.Until(() => HostRun.Shown("txtFaster"), 4f));
				Assert.Equal(2.5f, gm.waitTime);
			}
		}

		// ---- Honk Away ----

		static int[] Chain()
		{
			return Find<HornChainContainer_SS>().hornChainContainer.TakeWhile(v => v > 0).ToArray();
		}

		static void HonkBack(HostRun run, GameManager_SS gm)
		{
			Assert.True(run.Until(() => gm.isRoundOn, 10f));
			foreach (int horn in Chain())
			{
				run.Do("tap Horn_" + horn);
			}
		}

		[Fact]
		public void HonkAwayRepeatsTheChainRoundByRoundUntilAWrongHorn()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.HonkAway);
				// The first play shows the easy layout.
				Assert.True(HostRun.Shown("Layout_Easy"));
				Assert.False(HostRun.Shown("Layout_Medium"));
				GameManager_SS gm = Find<GameManager_SS>();

				for (int round = 1; round <= 2; round++)
				{
					Assert.Equal(round.ToString(), Text("txtGameScore"));
					Assert.True(run.Until(() => HostRun.Shown("txtListen"), 3f));
					HonkBack(run, gm);
					Assert.True(HostRun.Shown("txtNice"));
					run.Do("wait 2.1");
				}
				Assert.Equal("3", Text("txtGameScore"));
				Assert.Equal(3, Chain().Length);

				// A wrong first horn in round 3 ends the game.
				Assert.True(run.Until(() => gm.isRoundOn, 10f));
				int wrong = Chain()[0] == 1 ? 2 : 1;
				run.Do("tap Horn_" + wrong, "wait 0.5");
				AssertEndScreen("3", "Bunny_LowScore", NewBestCoins);
				Assert.Equal(3f, SavedBest(MiniGamesPart1.HonkAway));
				Assert.False(HostRun.Shown("Horn_1"));

				run.Do("tap btn_Pause", "tap btn_Restart", "wait 0.5");
				Assert.Equal(new[] { Scene(4), Scene(4) }, run.SceneLoads());
				AssertNoErrors();
			}
		}

		[Fact]
		public void HonkAwayComparesEachHornAndSavesTheFirstGamesRound()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.HonkAway);
				GameManager_SS gm = Find<GameManager_SS>();
				Assert.True(run.Until(() => gm.isRoundOn, 5f));
				Assert.Single(Chain());
				Assert.Equal("1", gm.gameWinRoundTxt.text);

				// Round 1 lost on the first play: round 1 is the first best, saved.
				int wrong = Chain()[0] == 1 ? 2 : 1;
				run.Do("tap Horn_" + wrong);
				Assert.False(gm.isGameActive);
				AssertEndScreen("1", "Bunny_LowScore", NewBestCoins);
				Assert.Equal(1f, SavedBest(MiniGamesPart1.HonkAway));
				run.Do("quit");

				// The next play: a random layout; the same round is no new best and pays the base.
				run.Start(Scene(MiniGamesPart1.HonkAway));
				run.Do("wait 0.5", "tap btn_TutorialPlay");
				gm = Find<GameManager_SS>();
				Assert.True(run.Until(() => gm.isRoundOn, 5f));
				Assert.Single(Object.FindObjectsOfType<GameManager_SS>());
				int horns = gm.myHorns.Length - 1;
				Assert.Contains(horns, MiniGamesPart1.LayoutHorns);
				Assert.InRange(Chain()[0], 1, horns);
				wrong = Chain()[0] == 1 ? 2 : 1;
				run.Do("tap Horn_" + wrong, "wait 0.5");
				Assert.True(HostRun.Shown("HighScore"));
				Assert.Equal(NewBestCoins + PlainCoins, BunnyBank.getVirtualCurrencyCount());
			}
		}

		// ---- Whipped Bunny ----

		static bool InGreen(MeterPointer_WB pointer)
		{
			return !pointer.isDangerous && Mathf.Abs(pointer.transform.localPosition.x) < MiniGamesPart1.GreenHalfWidth - 0.3f;
		}

		static void Hop(HostRun run)
		{
			Vector3 p = MiniGamesPart1.HopPoint;
			run.Do("tapat " + p.x + " " + p.y);
		}

		[Fact]
		public void WhippedBunnyHopsOutOfTheRedAndEndsInIt()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.WhippedBunny);
				GameManager_WB gm = Find<GameManager_WB>();
				MeterPointer_WB pointer = Find<MeterPointer_WB>();
				Assert.True(gm.isGameActive);

				for (int hop = 1; hop <= 3; hop++)
				{
					Assert.True(run.Until(() => pointer.GetComponent<Animation>().isPlaying && InGreen(pointer), 5f));
					Hop(run);
					Assert.Equal(hop.ToString(), Text("txtGameScore"));
				}
				Assert.Equal(Mathf.Pow(1.05f, 3), Time.timeScale, 3);

				Assert.True(run.Until(() => pointer.GetComponent<Animation>().isPlaying && pointer.isDangerous, 5f));
				Hop(run);
				Assert.False(gm.isGameActive);
				Assert.Equal(1f, Time.timeScale);
				Assert.Equal(1f, Find<MusicManager>().GetComponent<AudioSource>().pitch);
				run.Do("wait 1");
				AssertEndScreen("3", "Bunny_LowScore", NewBestCoins);
				Assert.Equal(3f, SavedBest(MiniGamesPart1.WhippedBunny));
				AssertNoErrors();
			}
		}

		[Fact]
		public void WhippedBunnyHopSpeedsUpWhipsAndResetsThePointer()
		{
			using (HostRun run = new HostRun())
			{
				Play(run, MiniGamesPart1.WhippedBunny);
				GameManager_WB gm = Find<GameManager_WB>();
				MeterPointer_WB pointer = Find<MeterPointer_WB>();
				Animation swing = pointer.GetComponent<Animation>();

				Assert.True(run.Until(() => swing.isPlaying && InGreen(pointer), 5f));
				Hop(run);
				Assert.Equal(1, gm.numberOfHops);
				Assert.Equal(1.05f, Time.timeScale, 3);
				Assert.Equal(1.55f, Find<MusicManager>().GetComponent<AudioSource>().pitch, 3);
				Assert.True(Find<Bunny_WB>().MG5Bunny.GetBool("isHop"));
				Assert.True(Find<RingManster_WB>().GetComponent<Animator>().GetBool("isWhip"));

				// The pointer stops for a second, then swings again from the middle.
				Assert.False(swing.IsPlaying("anim_PointerLeftRight_01"));
				run.Do("wait 0.5");
				Assert.False(swing.IsPlaying("anim_PointerLeftRight_01"));
				Assert.True(run.Until(() => swing.IsPlaying("anim_PointerLeftRight_01"), 0.6f));
				run.Do("wait 0.02");
				Assert.True(Mathf.Abs(pointer.transform.localPosition.x) < 0.3f);

				// In the red a tap ends the game: no hop counted.
				Assert.True(run.Until(() => swing.isPlaying && pointer.isDangerous, 5f));
				Hop(run);
				Assert.Equal(1, gm.numberOfHops);
				Assert.True(HostRun.Shown("WinScreen"));
			}
		}
	}
}

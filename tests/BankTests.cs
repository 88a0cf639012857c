// Issue 13: the bunny bank and coins, run from the scenes with host input: spending and showing
// them, the refill popup and its timer, the come-back reward wheel, a rewarded ad for bunnies, the
// ads between levels; then the rules they rest on. The clock is the real one: a saved timestamp set
// in the past is a test's input, as a player coming back later gives it.
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	[Collection("engine")]
	public class BankTests : RunTests
	{
		const string Popup = "RewardPanel(Clone)";
		// Ordinary levels (LevelScene): odd ones are won by walking into the goal, even ones lost in the trap.
		const string GoalLevel = "5";
		const string TrapLevel = "4";

		// ---- Helpers ----

		static int Count(string logged)
		{
			return Engine.Log.Count(line => line.Contains(logged));
		}

		static int Bank()
		{
			return ObscuredPrefs.GetInt("CURRENT_BUNNY_COUNT_KEY", BunnyBank.INITIAL_BUNNY_COUNT);
		}

		static string Ago(TimeSpan span)
		{
			return (DateTime.Now - span).ToBinary().ToString();
		}

		/// <summary>A launch at scene, then these saved keys, then the next launch at scene.</summary>
		void LaunchWith(string scene, Action savedKeys)
		{
			run.Start(scene);
			run.Do("wait 0.1", "quit");
			savedKeys();
			PlayerPrefs.Save();
			run.Start(scene);
		}

		/// <summary>The wheel's reward as analytics got it (the last resource event of that kind).</summary>
		static int Rewarded(string itemType)
		{
			string line = StandIn.Records.Last(r => r.Contains("Resource Source currency=BunnyBank") && r.Contains("itemType=" + itemType));
			string amount = line.Substring(line.IndexOf("amount=") + 7);
			return int.Parse(amount.Substring(0, amount.IndexOf(' ')));
		}

		// ---- The jobs ----

		[Fact]
		public void BunniesAndCoinsAreSpentAndShown()
		{
			// A lost bunny on the trap level takes one from the bank; the hat shows the count.
			run.Start(TrapLevel);
			WaitForIntro();
			TapHat();
			run.Do("wait 2");
			Assert.Equal(BunnyBank.INITIAL_BUNNY_COUNT - 1, BunnyBank.GetBunnyCount());
			Assert.Equal("4", GameObject.Find("SpawnHat/BunnyBankCount").GetComponent<TextMesh>().text);

			// The levels menu shows the bank and the coins.
			Engine.Boot("Scene__LevelsMenu");
			run.Do("wait 0.5");
			Assert.Equal("4", Text("txtBunnyBank"));
			Assert.Equal("0", Text("txtCoins"));

			// Coins paid in show at once; a bunny added pulses the count, which changes at the peak.
			BunnyBank.AddToVirtualCurrency(BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE);
			Assert.Equal("5", Text("txtCoins"));
			BunnyBank.AddToBunniesBank(1);
			run.Do("wait 0.25");
			GameObject bankText = HostCommands.Named("txtBunnyBank");
			Assert.True(bankText.transform.localScale.x > 1.05f);
			Assert.Equal("4", Text("txtBunnyBank"));
			run.Do("wait 1");
			Assert.Equal("5", Text("txtBunnyBank"));
			Assert.Equal(1f, bankText.transform.localScale.x, 2);

			// With ads removed the bank shows infinity and the saved balance is kept.
			AdsManager.isAdUnlock = 1;
			Engine.Boot("Scene__LevelsMenu");
			run.Do("wait 0.5");
			Assert.Equal("∞", Text("txtBunnyBank"));
			Assert.Equal("5", Text("txtCoins"));
			Engine.Boot(TrapLevel);
			WaitForIntro();
			TapHat();
			run.Do("wait 2");
			Assert.Equal("∞", GameObject.Find("SpawnHat/BunnyBankCount").GetComponent<TextMesh>().text);
			Assert.Equal(4, Bank());
			Assert.Empty(Errors());
		}

		[Fact]
		public void AnEmptyBankOpensTheRefillPopupWhichBuysWaitsAndRefills()
		{
			run.Start(TrapLevel);
			ObscuredPrefs.SetInt("CURRENT_BUNNY_COUNT_KEY", 0);
			ObscuredPrefs.SetInt("CURRENT_VIRTUAL_CURRENCY_KEY", 40);
			WaitForIntro();
			TapHat();
			run.Do("wait 0.5");
			Assert.True(HostRun.Shown(Popup + "/WatchAdPanel"));
			Assert.Equal("Coins= 40", Text(Popup + "/WatchAdPanel/txtCoins"));
			Assert.Equal("", Text(Popup + "/WatchAdPanel/txtRefillTime"));

			// Waiting starts the refill timer; the popup counts it down.
			run.Do("tap " + Popup + "/WatchAdPanel/btn_WaitForRefill", "wait 0.5");
			Assert.Equal(1, PlayerPrefs.GetInt("shouldAdd", 0));
			Assert.Matches(@"^2[34]:[0-5]\d$", Text(Popup + "/WatchAdPanel/txtRefillTime"));

			// Coins buy a bunny while there are enough (35 a bunny).
			run.Do("tap " + Popup + "/WatchAdPanel/btn_BuyBunny");
			Assert.Equal(1, Bank());
			Assert.Equal(5, BunnyBank.getVirtualCurrencyCount());
			Assert.Equal("Coins= 5", Text(Popup + "/WatchAdPanel/txtCoins"));
			Assert.Contains("[GameAnalytics] Resource Sink currency=Coins amount=35 itemType=BuyBunny itemId=Coin", StandIn.Records);
			run.Do("tap " + Popup + "/WatchAdPanel/btn_BuyBunny");
			Assert.Equal(1, Bank());
			Assert.Equal(1, Count("Not enough Points5"));
			run.Do("tap " + Popup + "/btn_Back", "wait 0.2");
			Assert.False(HostRun.Shown(Popup));

			// The player leaves for half an hour; on coming back the refill is due and pays.
			PlayerPrefs.SetString("sysString", Ago(TimeSpan.FromMinutes(30)));
			run.Do("pause", "resume", "wait 0.2");
			Assert.Equal(0, PlayerPrefs.GetInt("shouldAdd", 1));
			Assert.Equal(1, Count("Time Completed for Refill"));
			Assert.True(HostRun.Shown(Popup + "/RewardsPanel"));
			run.Do("wait " + (RewardPopup.WheelSpinTime + 0.5f));
			int reward = Rewarded("DailyReward");
			Assert.Equal(1 + reward, Bank());
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheRefillPopupPlaysARandomUnlockedMiniGame()
		{
			run.Start("Scene__LevelsMenu");
			ObscuredPrefs.SetInt("65_unlocked", 1);
			run.Do("wait 0.5", "tap btn_WatchAdForBunnies", "tap " + Popup + "/WatchAdPanel/btn_PlayMiniGame", "wait 0.1");
			Assert.Equal(BuildList.MiniGameName(1), Application.loadedLevelName);
		}

		[Fact]
		public void ComingBackAfterAWhileSpinsTheRewardWheel()
		{
			// An hour and ten minutes away (past the 24 minutes, short of 12 hours).
			LaunchWith("Scene__LevelsMenu", () => PlayerPrefs.SetString("sysStringReward", Ago(new TimeSpan(1, 10, 0))));
			run.Do("wait 0.5");
			Assert.True(HostRun.Shown(Popup + "/RewardsPanel"));
			Assert.False(HostRun.Shown(Popup + "/WatchAdPanel"));
			run.Do("wait " + RewardPopup.WheelSpinTime);
			int reward = Rewarded("DailyReward");
			Assert.Contains(reward, new[] { 5, 7, 10 });
			Assert.Equal(BunnyBank.INITIAL_BUNNY_COUNT + reward, Bank());
			Assert.True(HostRun.Shown(Popup + "/RewardsPanel/txtYouWon"));
			run.Do("wait 3");
			Assert.Equal(reward.ToString(), Text(Popup + "/RewardsPanel/txtBunniesWon"));
			Assert.Equal((BunnyBank.INITIAL_BUNNY_COUNT + reward).ToString(), Text(Popup + "/txtBunniesCount"));
			Assert.Equal((BunnyBank.INITIAL_BUNNY_COUNT + reward).ToString(), Text("txtBunnyBank"));
			Assert.Equal(1, Count("itemType=DailyReward"));

			// A launch soon after gives nothing.
			run.Do("quit");
			run.Start("Scene__LevelsMenu");
			run.Do("wait 0.5");
			Assert.False(HostRun.Shown(Popup));
			Assert.Empty(Errors());
		}

		[Fact]
		public void ARewardedAdPaysBunniesThroughTheWheel()
		{
			run.Start("Scene__LevelsMenu");
			run.Do("wait 0.5", "tap btn_WatchAdForBunnies");
			Assert.False(HostCommands.Named("btn_WatchAdForBunnies").GetComponent<Button>().interactable);
			Assert.True(HostRun.Shown(Popup + "/WatchAdPanel"));
			Assert.Equal("5", Text(Popup + "/txtBunniesCount"));

			run.Do("tap " + Popup + "/WatchAdPanel/btn_WatchAd");
			Assert.Contains("[Ads] Show(rewardedVideo) -> Finished", StandIn.Records);
			Assert.True(AdsManager.instance.isPlayed);
			Assert.True(HostRun.Shown(Popup + "/RewardsPanel"));
			Assert.False(HostRun.Shown(Popup + "/WatchAdPanel"));
			run.Do("wait " + (RewardPopup.WheelSpinTime + 3f));
			int reward = Rewarded("WatchAdReward");
			Assert.Equal(BunnyBank.INITIAL_BUNNY_COUNT + reward, Bank());
			Assert.Equal(reward.ToString(), Text(Popup + "/RewardsPanel/txtBunniesWon"));
			Assert.Equal((BunnyBank.INITIAL_BUNNY_COUNT + reward).ToString(), Text("txtBunnyBank"));
			Assert.True(HostCommands.Named("btn_WatchAdForBunnies").GetComponent<Button>().interactable);

			// The refill popup's own watch-ad button pays through the same wheel.
			run.Do("tap " + Popup + "/btn_Back", "tap btn_WatchAdForBunnies", "tap " + Popup + "/WatchAdPanel/btn_WatchAdForRefill");
			run.Do("wait " + (RewardPopup.WheelSpinTime + 0.5f));
			Assert.Equal(2, Count("itemType=WatchAdReward"));
			Assert.Equal(BunnyBank.INITIAL_BUNNY_COUNT + reward + Rewarded("WatchAdReward"), Bank());
			Assert.True(GameManager.instance.lifeManager.isTweenDone);
			Assert.Empty(Errors());
		}

		[Fact]
		public void AdsShowBetweenLevelsUnlessRemovedOrTurnedOff()
		{
			// The level end: from the fifth (PREF_LAUNCH_COUNT past 3), a video ad.
			run.Start(GoalLevel);
			PlayerPrefs.SetInt("PREF_LAUNCH_COUNT", 3);
			WinLevel();
			Assert.Equal(0, Advertisement.ShowCount);
			Assert.Equal(4, PlayerPrefs.GetInt("PREF_LAUNCH_COUNT", 0));
			Engine.Boot(GoalLevel);
			WinLevel();
			Assert.Equal(1, Advertisement.ShowCount);
			Assert.Contains("[Ads] Show(video) -> Finished", StandIn.Records);

			// Ads removed: none.
			AdsManager.isAdUnlock = 1;
			Engine.Boot(GoalLevel);
			WinLevel();
			Assert.Equal(1, Advertisement.ShowCount);

			// Remote settings that do not say "True" turn them off.
			AdsManager.isAdUnlock = 0;
			Engine.Boot(GoalLevel);
			Assert.True(AdsManager.instance.CanShowAds);
			UnityEngine.Object.FindObjectOfType<RemoteSettingManager>().SendMessage("GotRemoteSettings");
			Assert.False(AdsManager.instance.CanShowAds);
			Assert.Contains("[RemoteSettings] GetString(ShowAds) -> default Null", StandIn.Records);
			WinLevel();
			Assert.Equal(1, Advertisement.ShowCount);
			Assert.Empty(Errors());
		}

		[Fact]
		public void AMiniGamesPauseMenuShowsAnAdEveryThirdRestart()
		{
			run.Start(BuildList.MiniGameName(MiniGamesPart1.FeedMe));
			for (int i = 1; i <= 6; i++)
			{
				run.Do("wait 0.5", "tap btn_Pause", "tap btn_Restart", "wait 0.2");
				Assert.Equal(i / 3, Advertisement.ShowCount);
			}
			Assert.Equal(2, Count("[Ads] Show(video) -> Finished"));
			Assert.Empty(Errors());
		}

		// ---- The rules ----

		[Fact]
		public void TheBankAddsReducesAndKeepsCoins()
		{
			run.Start("Scene__LevelsMenu");
			Assert.Equal(BunnyBank.INITIAL_BUNNY_COUNT, BunnyBank.GetBunnyCount());
			int added = 0;
			BunnyBank.onBunnyAddEvent += () => added++;
			BunnyBank.AddToBunniesBank(7);
			Assert.Equal(12, BunnyBank.GetBunnyCount());
			Assert.Equal(7, BunnyBank.REWARD_BUNNY_COUNT_TOTAL);
			Assert.Equal(1, added);

			// Lives are floored at zero; coins are not.
			BunnyBank.ReduceToBunniesBank(20);
			Assert.Equal(0, BunnyBank.GetBunnyCount());
			BunnyBank.AddToVirtualCurrency(3);
			BunnyBank.ReduceToVirtualCurrency(5);
			Assert.Equal(-2, BunnyBank.getVirtualCurrencyCount());
			Assert.Contains("[GameAnalytics] Resource Sink currency=BunnyBank amount=5 itemType=BunnkyKilled itemId=Bunny", StandIn.Records);

			// Ads removed: lives read 100, but adding and spending work on the saved balances.
			BunnyBank.AddToBunniesBank(3);
			BunnyBank.AddToVirtualCurrency(12);
			AdsManager.isAdUnlock = 1;
			Assert.Equal(100, BunnyBank.GetBunnyCount());
			Assert.Equal(10, BunnyBank.getVirtualCurrencyCount());
			BunnyBank.AddToBunniesBank(2);
			BunnyBank.ReduceToBunniesBank(1);
			BunnyBank.ReduceToVirtualCurrency(4);
			Assert.Equal(4, Bank());
			Assert.Equal(6, BunnyBank.getVirtualCurrencyCount());
			AdsManager.isAdUnlock = 0;
			Assert.Equal(4, BunnyBank.GetBunnyCount());
		}

		[Fact]
		public void TheWheelPaysFiveSevenOrTenByBand()
		{
			run.Start("Scene__LevelsMenu");
			LifeManager life = GameManager.instance.lifeManager;
			int[] seen = new int[11];
			for (int seed = 0; seed < 300; seed++)
			{
				UnityEngine.Random.InitState(seed);
				int number = UnityEngine.Random.Range(0, 100);
				UnityEngine.Random.InitState(seed);
				int reward = life.calculateReward();
				Assert.Equal(number <= 50 ? 5 : number <= 85 ? 7 : 10, reward);
				seen[reward]++;
			}
			Assert.True(seen[5] > 0 && seen[7] > 0 && seen[10] > 0);
		}

		[Fact]
		public void OneSpinPaysOnceHoweverOftenTheAdOrWheelIsAsked()
		{
			run.Start("Scene__LevelsMenu");
			run.Do("wait 0.5", "tap btn_WatchAdForBunnies");
			RewardPanel panel = HostCommands.Named(Popup).GetComponent<RewardPanel>();
			// The ad asked for twice before it answers: one payment.
			AdsManager.instance.onAdSuccess.AddListener(panel.AdWatchedSuccessfully);
			panel.watchAdd();
			panel.AdWatchedSuccessfully();
			run.Do("wait " + (RewardPopup.WheelSpinTime + 0.5f));
			Assert.Equal(1, Count("itemType=WatchAdReward"));
			Assert.Equal(BunnyBank.INITIAL_BUNNY_COUNT + Rewarded("WatchAdReward"), Bank());
		}

		[Fact]
		public void StaticAdsShowOnEveryThirdCallOrAHighScore()
		{
			run.Start("Scene__LevelsMenu");
			AdsManager ads = AdsManager.instance;
			int[] shown = new int[7];
			for (int call = 1; call <= 6; call++)
			{
				ads.Show_Static_Ads();
				shown[call] = Advertisement.ShowCount;
			}
			Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 2 }, shown);

			// A high score shows one at once and starts the count again.
			ads.Show_Static_Ads();
			ads.isHighScore = true;
			ads.Show_Static_Ads();
			Assert.Equal(3, Advertisement.ShowCount);
			Assert.False(ads.isHighScore);
			ads.Show_Static_Ads();
			ads.Show_Static_Ads();
			Assert.Equal(3, Advertisement.ShowCount);

			// Turned off: no ad on the third call.
			ads.CanShowAds = false;
			ads.Show_Static_Ads();
			ads.Show_LevelEnd_Ads();
			Assert.Equal(3, Advertisement.ShowCount);
		}

		[Theory]
		[InlineData(20, false)]
		[InlineData(30, true)]
		[InlineData(70, true)]
		[InlineData(60 * 24 + 5, true)]
		public void TheComeBackRewardCountsTheWholeTimeAway(int minutesAway, bool rewarded)
		{
			LaunchWith("Scene__LevelsMenu", () => PlayerPrefs.SetString("sysStringReward", Ago(TimeSpan.FromMinutes(minutesAway))));
			run.Do("wait 0.2");
			Assert.Equal(rewarded, HostRun.Shown(Popup + "/RewardsPanel"));
		}
	}
}

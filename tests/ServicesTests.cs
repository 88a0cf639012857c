// Issue 14: the jobs that end in outside services, run from the scenes with host input and read
// from the stand-ins' records and the saved keys: the remove-ads purchase and restore,
// achievements, the come-back reminders, sharing a screenshot and the house ad, analytics. Then
// the purchase rules: paid, unpaid, and a receipt the store did not issue.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	[Collection("engine")]
	public class ServicesTests : RunTests
	{
		const string Popup = "RewardPanel(Clone)";
		const string RemoveAdsId = "ae.brivirio.bunnymare.removeads";
		// Ordinary levels (LevelScene): odd ones are won by walking into the goal, even ones lost in the trap.
		const string GoalLevel = "5";
		const string TrapLevel = "4";

		static int Count(string recorded)
		{
			return StandIn.Records.Count(r => r.Contains(recorded));
		}

		/// <summary>The levels menu's reward popup, on its remove-ads offer.</summary>
		void OpenRemoveAdsOffer()
		{
			run.Do("tap btn_WatchAdForBunnies", "tap " + Popup + "/WatchAdPanel/btn_RemoveAds");
			Assert.True(HostRun.Shown(Popup + "/IapPanel"));
		}

		// ---- The jobs ----

		[Fact]
		public void RemoveAdsIsBoughtOnlyWhenTheStorePays()
		{
			run.Start("Scene__LevelsMenu");
			run.Do("wait 0.5");
			Assert.Contains("[Store] Initialize(1 products)", StandIn.Records);
			Assert.Equal("$0.99", GameManager.instance.priceForRemoveAd);
			OpenRemoveAdsOffer();
			Assert.Equal("$0.99", Text(Popup + "/IapPanel/txtRemoveAdsPrice"));

			// The store answers unpaid: nothing unlocks.
			run.Do("tap " + Popup + "/IapPanel/btn_BuyRemoveAds");
			Assert.Contains("[Store] InitiatePurchase(" + RemoveAdsId + ")", StandIn.Records);
			Assert.Contains("[Store] purchase of " + RemoveAdsId + " unpaid: UserCancelled", StandIn.Records);
			Assert.Equal(0, PlayerPrefs.GetInt("ADS_REMOVE", 0));
			Assert.False(HostRun.Shown(Popup + "/ConfirmationPanel"));
			Assert.Equal("5", Text("txtBunnyBank"));

			// A paid purchase: the receipt checked, ads removed, the confirmation, the bank infinite.
			StandInStore.PayNextPurchase();
			run.Do("tap " + Popup + "/IapPanel/btn_BuyRemoveAds");
			Assert.Contains(StandIn.Records, r => r.StartsWith("[Store] Validate: receipt GPA.STANDIN-") && r.EndsWith("valid for " + RemoveAdsId));
			Assert.Contains("[Store] ProcessPurchase(" + RemoveAdsId + ") -> Complete", StandIn.Records);
			Assert.Equal(1, PlayerPrefs.GetInt("ADS_REMOVE", 0));
			Assert.Equal(1, PlayerPrefs.GetInt("SHOW_REMOVE_ADS_CONFIRMATION", 0));
			Assert.True(HostRun.Shown(Popup + "/ConfirmationPanel"));
			Assert.Equal("∞", Text("txtBunnyBank"));
			Assert.Contains(StandIn.Records, r => r.StartsWith("[GameAnalytics] Business(GooglePlay) currency=USD amount=99 itemType=removeAds itemId=" + RemoveAdsId
				+ " cartType=RemoveAds receipt={\"orderId\":\"GPA.STANDIN-"));

			// No more ads, and the purchase is kept for the next launch.
			AdsManager.instance.Show_LevelEnd_Ads();
			Assert.Equal(0, UnityEngine.Advertisements.Advertisement.ShowCount);
			run.Do("quit");
			run.Start("Scene__LevelsMenu");
			run.Do("wait 0.5");
			Assert.Equal("∞", Text("txtBunnyBank"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void RestoreRestoresNothingUnpaid()
		{
			run.Start("Scene__LevelsMenu");
			run.Do("wait 0.5");
			// The store was asked at start (initialisation); on Google Play the restore buttons ask nothing more.
			Assert.Equal(1, Count("[Store] RestoreTransactions -> true, nothing restored"));
			run.Do("tap btn_RestorePurchases");
			OpenRemoveAdsOffer();
			run.Do("tap " + Popup + "/IapPanel/btn_Restore");
			Assert.Equal(2, Engine.Log.Count(l => l == "RestorePurchases FAIL. Not supported on this platform. Current = Android"));
			Assert.Equal(0, PlayerPrefs.GetInt("ADS_REMOVE", 0));
			Assert.Equal("5", Text("txtBunnyBank"));

			// Dismissing the offer closes the popup.
			run.Do("tap " + Popup + "/IapPanel/btn_Dismiss", "wait 0.1");
			Assert.False(HostRun.Shown(Popup));
			Assert.Empty(Errors());
		}

		[Fact]
		public void AchievementsAreReportedWhenTheirEventsHappenInPlay()
		{
			// The trap level, its trap an electric wire, then a hedgehog.
			run.Start(TrapLevel);
			UnityEngine.Object.FindObjectOfType<Trap>().isElectricWire = true;
			WaitForIntro();
			TapHat();
			run.Do("wait 2");
			Assert.Contains(Achievement("ELECTROCUTED"), StandIn.Records);
			Assert.Contains(Achievement("NOT_SO_INFAMOUS"), StandIn.Records);
			Assert.DoesNotContain(Achievement("HIT_HEDGEHOG"), StandIn.Records);
			Engine.Boot(TrapLevel);
			UnityEngine.Object.FindObjectOfType<Trap>().isHedgehog = true;
			WaitForIntro();
			TapHat();
			run.Do("wait 2");
			Assert.Contains(Achievement("HIT_HEDGEHOG"), StandIn.Records);

			// A win with every level's score full: the overall score's four steps.
			for (int level = 1; level <= 64; level++)
			{
				ObscuredPrefs.SetFloat(LevelScene.ScoreKeys()[level], 100f);
			}
			Engine.Boot(GoalLevel);
			WinLevel();
			foreach (string percent in new[] { "25", "50", "75", "100" })
			{
				Assert.Contains(Achievement("FINISH_" + percent + "_PERCENT"), StandIn.Records);
			}
			Assert.DoesNotContain(Achievement("FINISH_CIRCUS_WORLD"), StandIn.Records);

			// The circus world's last level (12) won: its trap stands out of the walk.
			Engine.Boot("12");
			GameObject.Find("FireTrap").transform.position = new Vector3(20f, 0f, 0f);
			WinLevel();
			Assert.Contains(Achievement("FINISH_CIRCUS_WORLD"), StandIn.Records);

			// The portal level: the first bunny catches the treats and the key, the second enters the
			// open portal, which leads to a mini game (Feed Me), played to its end (three wrong foods).
			Engine.Boot(TreatsLevel.PortalLevel.ToString());
			WaitForIntro();
			TapHat();
			Assert.True(run.Until(() => { GameObject portal = GameObject.Find("Portal"); return portal != null && portal.GetComponent<Collider2D>().enabled; }, 10f));
			Assert.Contains(Achievement("KEYBLADE_MASTER"), StandIn.Records);
			Assert.DoesNotContain(Achievement("ENTER_PORTAL"), StandIn.Records);
			TapHat();
			Assert.True(run.Until(() => Application.loadedLevelName == BuildList.MiniGameName(MiniGamesPart1.FeedMe), 10f));
			Assert.Contains(Achievement("ENTER_PORTAL"), StandIn.Records);
			Assert.Contains(Achievement("STILL_ALIVE"), StandIn.Records);
			run.Do("wait 0.5", "tap btn_TutorialPlay");
			GameManager_KBH feedMe = UnityEngine.Object.FindObjectOfType<GameManager_KBH>();
			for (int i = 0; i < 3; i++)
			{
				Assert.True(run.Until(() => feedMe.isRoundActive, 5f));
				Button_KBH wrong = UnityEngine.Object.FindObjectsOfType<Button_KBH>().First(b => b.myFoodNumber != feedMe.randomFoodNumber);
				run.Do("tap " + wrong.name);
			}
			run.Do("wait 1");
			Assert.Contains(Achievement("PLAY_MINIGAME"), StandIn.Records);
			Assert.Contains("Achievement ANDROID_ACHIEVEMENT_ID_PLAY_MINIGAME reported: True", Engine.Log);

			// The end credits with the eight mini games unlocked: the game is finished.
			for (int i = 0; i < 8; i++)
			{
				ObscuredPrefs.SetInt((BuildList.LevelCount + 1 + i) + "_unlocked", 1);
			}
			Engine.Boot("Scene_EndCredits_01");
			run.Do("wait 0.1");
			Assert.Contains(Achievement("FINISH_THE_GAME"), StandIn.Records);
			Assert.Equal(1, ObscuredPrefs.GetInt("game_finished", 0));
			Assert.Empty(Errors());
		}

		[Fact]
		public void EveryLaunchCancelsAndSchedulesTheThreeReminders()
		{
			run.Start();
			run.Do("wait 0.1");
			string manager = "[Android] net.agasper.unitynotification.UnityNotificationManager.";
			string[] expected =
			{
				manager + "CancelNotification(10235)",
				manager + "CancelNotification(10241)",
				manager + "CancelNotification(10264)",
				Reminder(10235, 86400000L, "Help!", "Hey, the bunnies need your help escaping the evil Ring Master!"),
				Reminder(10241, 604800000L, "Help!", "Hey, the bunnies need your help escaping the evil Ring Master!"),
				Reminder(10264, 2592000000L, "Help!", "Hey, the bunnies need your help escaping the evil Ring Master!"),
			};
			Assert.Equal(expected, StandIn.Records.Where(r => r.StartsWith(manager)).ToArray());

			// Once the game is finished, the reminders ask to come back for the secret levels.
			ObscuredPrefs.SetInt("game_finished", 1);
			run.Do("quit");
			run.Start();
			run.Do("wait 0.1");
			Assert.Contains(Reminder(10241, 604800000L, "Come and play!", "Hey, come and improve your scores on the secret levels!"), StandIn.Records);
			Assert.Equal(6, Count(manager));

			// TestGUI's button on the levels menu sends one in five seconds.
			run.Start("Scene__LevelsMenu");
			run.Do("wait 0.5", "tap Send Notification in 5 seconds");
			Assert.Contains(manager + "sendNotification(\"Test Name\", \"Test Title\", \"Test Label\", 5)", StandIn.Records);
		}

		static string Reminder(int id, long delayMs, string title, string body)
		{
			return "[Android] net.agasper.unitynotification.UnityNotificationManager.SetNotification(" + id + ", \"com.unity3d.player.UnityPlayerActivity\", "
				+ delayMs + ", \"" + title + "\", \"" + body + "\", \"" + body + "\", 1, 1, 1, \"app_icon\", \"ic_stat_bunnyface_gui_happy_copy\", 11167436)";
		}

		[Fact]
		public void AScreenshotIsSharedAndTheHouseAdOpensItsLink()
		{
			run.Start("Scene__LevelsMenu");
			run.Do("wait 0.5");
			Assert.True(HostRun.Shown("ShareText"));
			run.Do("tap btn_Share");
			string file = Path.Combine(Application.persistentDataPath, "screenshot.png");
			Assert.True(File.Exists(file));
			Assert.Contains("[Handheld] StartActivityIndicator (Large)", StandIn.Records);
			Assert.Contains("[ScreenCapture] CaptureScreenshot(screenshot.png) -> " + file, StandIn.Records);
			Assert.Contains("[Android] android.net.Uri.parse(\"file://" + Application.persistentDataPath + "/screenshot.png\")", StandIn.Records);
			Assert.Contains("[Android] android.content.Intent.putExtra(\"android.content.Intent.EXTRA_TEXT\", \"" + MenuServices.ShareMessage + "\")", StandIn.Records);
			Assert.Contains(StandIn.Records, r => r.StartsWith("[Android] com.unity3d.player.UnityPlayer.currentActivity.startActivity("));
			Assert.Equal("[Handheld] StopActivityIndicator", StandIn.Records.Last(r => r.StartsWith("[Handheld]")));
			Assert.False(Handheld.activityIndicatorRunning);
			Assert.False(HostRun.Shown("ShareText"));
			Assert.True(Achieved("SHARE_GAME"));

			run.Do("tap btn_HouseAd");
			Assert.Contains("[url] " + MenuServices.HouseAdLink, StandIn.Records);
			Assert.Empty(Errors());
		}

		[Fact]
		public void AnalyticsGetTheLaunchAndEachLevelsProgress()
		{
			run.Start();
			run.Do("wait 0.1");
			Assert.Equal("[GameAnalytics] Initialize", StandIn.Records.First(r => r.StartsWith("[GameAnalytics]")));
			Assert.True(HostRun.Shown("GameAnalytics"));

			Engine.Boot(GoalLevel);
			WinLevel();
			string[] expected =
			{
				"[GameAnalytics] Progression Start Circus:Sc_Level_05",
				"[GameAnalytics] Design Sc_Level_05",
				"[GameAnalytics] Progression Complete Circus:Sc_Level_05 score=100",
				"[GameAnalytics] Resource Source currency=Coins amount=5 itemType=LevelComplete itemId=Coin",
			};
			Assert.Equal(expected, StandIn.Records.Where(r => r.StartsWith("[GameAnalytics]") && r != "[GameAnalytics] Initialize").ToArray());

			Engine.Boot(TrapLevel);
			WaitForIntro();
			for (int i = 0; i < LevelScene.LostBunniesLimit; i++)
			{
				TapHat();
				run.Do("wait 2");
			}
			Assert.Contains("[GameAnalytics] Progression Start Circus:Sc_Level_04", StandIn.Records);
			Assert.Contains("[GameAnalytics] Progression Fail Circus:Sc_Level_04", StandIn.Records);
			Assert.DoesNotContain(StandIn.Records, r => r.Contains("(before Initialize)"));
			Assert.Empty(Errors());
		}

		// ---- The purchase rules ----

		static Product RemoveAdsProduct()
		{
			IStoreController store = (IStoreController)typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			return store.products.WithID(RemoveAdsId);
		}

		/// <summary>The store delivers the product with this receipt (as a purchase or a redelivery would).</summary>
		static PurchaseProcessingResult Deliver(Product product, string receipt)
		{
			typeof(Product).GetProperty("receipt").SetValue(product, receipt);
			PurchaseEventArgs args = (PurchaseEventArgs)Activator.CreateInstance(typeof(PurchaseEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { product }, null);
			return GameManager.instance._inAppsManager.ProcessPurchase(args);
		}

		[Fact]
		public void OnlyAReceiptTheStoreIssuedUnlocks()
		{
			run.Start("Scene__LevelsMenu");
			run.Do("wait 0.5");
			Product product = RemoveAdsProduct();

			// Unpaid: no receipt, nothing unlocked.
			GameManager.instance._inAppsManager.BuyRemoveAds();
			Assert.Null(product.receipt);
			Assert.Equal(0, AdsManager.isAdUnlock);

			// A receipt the store did not issue, or no receipt at all, is refused and left pending.
			string forged = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"GPA.0000\",\"Payload\":\"{\\\"json\\\":\\\"{}\\\",\\\"signature\\\":\\\"\\\"}\"}";
			Assert.Equal(PurchaseProcessingResult.Pending, Deliver(product, forged));
			Assert.Contains("[Store] Validate: receipt not issued by this store -> rejected", StandIn.Records);
			Assert.Equal(PurchaseProcessingResult.Pending, Deliver(product, "not a receipt"));
			Assert.Contains("[Store] Validate: not a receipt -> rejected", StandIn.Records);
			Assert.Equal(0, AdsManager.isAdUnlock);
			Assert.DoesNotContain(StandIn.Records, r => r.Contains("Business("));

			// Paid: the issued receipt unlocks, and delivered again it still passes.
			StandInStore.PayNextPurchase();
			GameManager.instance._inAppsManager.BuyRemoveAds();
			Assert.Equal(1, AdsManager.isAdUnlock);
			string issued = product.receipt;
			AdsManager.isAdUnlock = 0;
			Assert.Equal(PurchaseProcessingResult.Complete, Deliver(product, issued));
			Assert.Equal(1, AdsManager.isAdUnlock);
			Assert.Equal(2, Count("Business(GooglePlay)"));
		}
	}
}

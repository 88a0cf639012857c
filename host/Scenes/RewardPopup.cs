// The popup template LifeManager and TimeManager instantiate (RewardPanel): one prefab with the
// refill part (WatchAdPanel: the watch-ad button, coins for a bunny, the refill countdown, a mini
// game, remove ads), the reward wheel (RewardsPanel: DailyBonusController spins GuageArm's needle
// on enable, NumberAdSourceToSink counts the won bunnies over), the remove-ads offer (IapPanel,
// with MonatizationUI on the popup, whose dismiss closes the whole popup), its confirmation, and
// the offline notices. Whoever opens it turns on the part it needs.
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
	public static class RewardPopup
	{
		public const float WheelSpinTime = 2.5f;

		public static RewardPanel Prefab()
		{
			GameObject go = Build.Obj("RewardPanel");
			RewardPanel panel = Build.Add<RewardPanel>(go);
			MonatizationUI monetization = Build.Add<MonatizationUI>(go);
			panel.bunniesCount = Build.Text("txtBunniesCount", go, "0");
			Build.Button("btn_Back", go, panel.onBack);

			// ---- Refill: watch an ad, buy a bunny with coins, wait, or play a mini game ----
			panel.WatchAdPanel = Build.Hidden(Build.Obj("WatchAdPanel", go));
			ShowAdManager refill = Build.Add<ShowAdManager>(panel.WatchAdPanel);
			refill.isTimer = true;
			refill.timeString = Build.Text("txtRefillTime", panel.WatchAdPanel, "");
			refill.currencyTotal = Build.Text("txtCoins", panel.WatchAdPanel, "");
			refill.NotEnoughCoinsSfx = Sfx("sfx_NotEnoughCoins", panel.WatchAdPanel);
			refill.exchangeBunnySfx = Sfx("sfx_ExchangeBunny", panel.WatchAdPanel);
			refill.clickedColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			refill.originalColor = Color.white;
			Build.Button("btn_WatchAd", panel.WatchAdPanel, panel.watchAdd);
			Build.Button("btn_WatchAdForRefill", panel.WatchAdPanel, refill.watchAd);
			Button buy = Build.Button("btn_BuyBunny", panel.WatchAdPanel, refill.BuyWithCurrency);
			refill.tenCover = Build.Add<Image>(Build.Obj("10 Cover", buy.gameObject));
			Build.Text("txtPrice", buy.gameObject, BunnyBank.CURRENCY_TO_BUNNY_RATE.ToString());
			Build.Button("btn_WaitForRefill", panel.WatchAdPanel, refill.waitForRefill);
			Build.Button("btn_PlayMiniGame", panel.WatchAdPanel, refill.playMiniGame);
			Build.Button("btn_RemoveAds", panel.WatchAdPanel, panel.BuyRemoveAds);

			// ---- The reward wheel ----
			panel.RewardsPanel = Build.Hidden(Build.Obj("RewardsPanel", go));
			panel.rewardedCountText = UiText("txtRewardedCount", panel.RewardsPanel, "0");
			NumberAdSourceToSink countOver = Build.Add<NumberAdSourceToSink>(panel.RewardsPanel);
			countOver.sourceCouner = panel.rewardedCountText;
			countOver.sinkCounter = UiText("txtBunniesWon", panel.RewardsPanel, "0");
			countOver.animationCounter = UiText("txtFlyingCount", panel.RewardsPanel, "");
			countOver.animationCounter.gameObject.SetActive(false);
			countOver.sound = Sfx("sfx_BunnyCount", panel.RewardsPanel);
			countOver.StartDelay = 0.2f;
			countOver.textSpeed = 0.1f;
			countOver.scaleFactor = new Vector3(1.2f, 1.2f, 1f);
			countOver.normalScale = Vector3.one;
			countOver.scaleTime = 0.05f;
			GuageArm needle = Build.Add<GuageArm>(Build.Obj("GaugeNeedle", panel.RewardsPanel));
			needle.timeToTween = 0.5f;
			needle._Text = Build.Hidden(Build.Text("txtYouWon", panel.RewardsPanel, "You won!").gameObject);
			needle._numberTween = countOver;
			DailyBonusController wheel = Build.Add<DailyBonusController>(panel.RewardsPanel);
			wheel.guageArm = needle;
			wheel.spinTime = WheelSpinTime;
			panel.arm = needle;
			panel.bonusController = wheel;

			// ---- Remove ads: the offer and its confirmation ----
			panel.IapPanel = Build.Hidden(Build.Obj("IapPanel", go));
			monetization.priceRemoveAds = new Text[] { Build.Text("txtRemoveAdsPrice", panel.IapPanel, "...") };
			Build.Button("btn_BuyRemoveAds", panel.IapPanel, monetization.BuyRemoveAdsUI);
			Build.Button("btn_Restore", panel.IapPanel, monetization.SetRestore);
			Build.Button("btn_Dismiss", panel.IapPanel, monetization.buttonDismiss);
			panel.ConfirmationPanel = Build.Hidden(Build.Obj("ConfirmationPanel", go));
			Build.Text("txtAdsRemoved", panel.ConfirmationPanel, "Ads removed. Thank you!");

			panel.NoInternet = Build.Hidden(Build.Obj("NoInternet", go));
			Build.Text("txtNoInternet", panel.NoInternet, "No internet connection");
			panel.NoAds = Build.Hidden(Build.Obj("NoAds", go));
			Build.Text("txtNoAds", panel.NoAds, "No ads available");

			Build.Prefab(go);
			return panel;
		}

		static AudioSource Sfx(string name, GameObject parent)
		{
			AudioSource source = Build.Add<AudioSource>(Build.Obj(name, parent));
			source.clip = Build.Sound(name, 0.5f);
			source.playOnAwake = false;
			return source;
		}
	}
}

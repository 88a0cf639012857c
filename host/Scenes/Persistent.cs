// The objects the first scene makes and every later scene finds (they live on through scene
// loads). Every scene setup calls Persistent.Ensure() first, so a run can start at any scene.
using UnityEngine;

namespace GameHost
{
	public static class Persistent
	{
		/// <summary>
		/// Makes the lasting objects once (when no GameManager is alive yet), and this scene's
		/// InitIfNotPresent, which makes the GameAnalytics object if none is there.
		/// </summary>
		public static void Ensure()
		{
			if (Object.FindObjectOfType<GameManager>() == null)
			{
				MakeGameManager();
				MakeAdsManager();
				MakeButtonSounds();
				MakeSocial();
			}

			GameObject analytics = Build.Prefab(Build.Obj("GameAnalytics"));	// the SDK's object, empty here
			InitIfNotPresent init = Build.Add<InitIfNotPresent>(Build.Obj("InitIfNotPresent"));
			init.template = analytics.transform;
			init.objectName = "GameAnalytics";
		}

		static void MakeGameManager()
		{
			GameObject go = Build.Obj("GameManager");
			GameManager gm = Build.Add<GameManager>(go);
			gm._inAppsManager = Build.Add<IAPManager>(go);
			gm._monatizationManager = Build.Add<MonatizationManager>(go);
			RewardPanel panel = Prefabs.RewardPanelPrefab();
			gm.lifeManager = Build.Add<LifeManager>(go);
			gm.lifeManager.RefillPanel = panel;
			gm.lifeTimer = Build.Add<TimeManager>(go);
			gm.lifeTimer.rewardsPanel = panel.gameObject;
			Build.Add<LocalNotificationsManager>(go);	// the come-back reminders, once a launch
		}

		static void MakeAdsManager()
		{
			AdsManager ads = Build.Add<AdsManager>(Build.Obj("AdsManager"));
			ads.CanShowAds = true;
			// Remote settings may turn the ads off (the first setting, "True" keeps them on).
			RemoteSettingManager remote = Build.Add<RemoteSettingManager>(ads.gameObject);
			remote._RemoteSettings = new RemoteDataType[] { new RemoteDataType { Key = "ShowAds", isString = true } };
		}

		/// <summary>Found by name wherever a button plays its click sound.</summary>
		static void MakeButtonSounds()
		{
			GameObject go = Build.Obj("UIButtonSounds");
			AudioSource source = Build.Add<AudioSource>(go);
			source.clip = Build.Sound("sfx_UIButton", 0.2f);
			source.playOnAwake = false;
			Build.Add<SetSoundVolume>(go);
			Object.DontDestroyOnLoad(go);
		}

		/// <summary>Sign-in and achievements: the system, its leaderboard part and the network check.</summary>
		static void MakeSocial()
		{
			GameObject go = Build.Obj("SocialAchievementSystem");
			SocialAchievementSystem social = Build.Add<SocialAchievementSystem>(go);
			social.mySocialLeaderboardSystem = Build.Add<SocialLeaderboardSystem>(go);
			Build.Add<ConnectivityChecker>(go);
		}
	}
}

/*
 * Wraps Unity Ads: the SDK is initialized from Awake, interstitial "video" ads are shown every
 * third call, at a high score or at level end, and finished "rewardedVideo" ads raise onAdSuccess.
 * A PlayerPrefs flag read through isAdUnlock blocks all ads, and CanShowAds gates the interstitial
 * ones.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

	public static AdsManager instance;
	public bool isLoading;
	bool isTestMode;
	public bool isHighScore;
	public bool isPlayed;
	public int rewardAdCounter;
	bool hasInit;
	int userTotalCredits;
	public bool CanShowAds;
	/// <summary>
	/// Static, so the count of Show_Static_Ads calls is shared by every instance and survives scene
	/// loads.
	/// </summary>
	static int counter;
	public UnityEvent onAdSuccess = new UnityEvent ();

	public static string ID_ADS_ANDROID = "YOUR_ANDROID_GAME_ID";
	public static string ID_ADS_IOS = "YOUR_IOS_GAME_ID";

	/// <summary>
	/// Stored as PlayerPrefs "ADS_REMOVE"; 0, the default, allows ads, and any other value blocks
	/// both interstitial and rewarded ads.
	/// </summary>
	public static int isAdUnlock {
		get {
			return PlayerPrefs.GetInt ("ADS_REMOVE", 0);
		}
		set {
			PlayerPrefs.SetInt ("ADS_REMOVE", value);
		}
	}

	void Awake () {
		Application.targetFrameRate = 30;
		if (instance == null) {
			instance = this;
		}
		Initialize_Ads ();
	}

	void OnDisable () {
	}

	void Start () {
		DontDestroyOnLoad (transform.gameObject);
	}

	public static void Start_Ads_Static () {
	}

	public void Initialize_Ads () {
		isLoading = false;
		if (Advertisement.isSupported && !Advertisement.isInitialized) {
			Debug.Log ("Ads Initialized Unity");
			Advertisement.Initialize (ID_ADS_ANDROID);
			hasInit = true;
		} else {
			Debug.Log ("Platform not supported");
		}
	}

	public void Show_Static_Ads () {
		// Example: the first and second calls only count; the third, or any call with isHighScore
		// set, shows an ad and resets the count to 0, even when showForcedAd finds no ad ready.
		counter++;
		if (isAdUnlock == 0 && CanShowAds) {
			if (isHighScore || counter == 3) {
				isHighScore = false;
				counter = 0;
				showForcedAd ();
			}
		}
	}

	public void Show_LevelEnd_Ads () {
		if (isAdUnlock == 0 && CanShowAds) {
			showForcedAd ();
		}
	}

	void showForcedAd () {
		if (Advertisement.IsReady ()) {
			Debug.Log ("Show Ad");
			Advertisement.Show ("video", null);
		}
	}

	public void ShowRewardedVideoAd () {
		if (isAdUnlock == 0) {
			Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
			if (Advertisement.IsReady ()) {
				Debug.Log ("Show Ad");
				ShowOptions options = new ShowOptions ();
				// Only Finished counts as a reward; Failed and Skipped both take the failure path.
				options.resultCallback = (ShowResult result) => {
					switch (result) {
					case ShowResult.Finished:
						onVideoPlayed (true);
						break;
					case ShowResult.Failed:
						onVideoPlayed (false);
						break;
					case ShowResult.Skipped:
						onVideoPlayed (false);
						break;
					}
				};
				Advertisement.Show ("rewardedVideo", options);
			} else if (ConnectivityChecker.HasValidConnection ()) {
				Debug.Log ("Maybe Disconnected");
				Initialize_Ads ();
				stopLoading ();
			} else if (!ConnectivityChecker.HasValidConnection ()) {
				Debug.Log ("No Internet");
				showNoInternet ();
				stopLoading ();
			}
		}
	}

	void onVideoPlayed (bool isPlayedTrue) {
		if (isPlayedTrue) {
			isLoading = false;
			Debug.Log ("Add Watched");
			// Counts the watched ad, so the bank's count-up (NumberIncrement) shows the reward.
			onVideoPlayed (1);
			// Listeners are removed after they fire, so a caller must subscribe again before each
			// rewarded ad.
			if (onAdSuccess != null) {
				onAdSuccess.Invoke ();
				onAdSuccess.RemoveAllListeners ();
			}
		} else {
			Debug.Log ("Ad failed");
			stopLoading ();
		}
	}

	void showNoAds () {
		Initialize_Ads ();
		isLoading = false;
	}

	void showNoInternet () {
		isLoading = false;
	}

	void RewardedVideoInitSuccessEvent () {
	}

	void VideoAvailabilityChangedEvent (bool canShowAd) {
	}

	void onVideoPlayed (int reward) {
		rewardAdCounter++;
		isPlayed = true;
	}

	void showOfflineMessage () {
		RewardPanel panel = GameManager.instance.lifeManager.showRefillPopup ();
		if (ConnectivityChecker.HasValidConnection ()) {
			panel.NoAds.SetActive (true);
		} else {
			panel.NoInternet.SetActive (true);
		}
	}

	void showLoading () {
		isLoading = true;
		Handheld.StartActivityIndicator ();
	}

	void stopLoading () {
		Handheld.StopActivityIndicator ();
		// If isLoading is still set, showNoAds reinitializes the SDK; the flag is cleared either
		// way.
		if (isLoading) {
			showNoAds ();
		}
		isLoading = false;
	}
}

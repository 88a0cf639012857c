/*
 * Scene-persistent singleton that starts GameAnalytics, holds references to the monetization, life
 * and timer managers, and stores two remove-ads flags in PlayerPrefs.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GameManager : MonoBehaviour {

	[Header ("Public Behaviour Refrences")]
	public IAPManager _inAppsManager;
	public MonatizationManager _monatizationManager;
	public LifeManager lifeManager;
	public TimeManager lifeTimer;
	public string priceForRemoveAd;
	public static GameManager instance;

	string OFFER_REMOVE_ADS = "OFFER_REMOVE_ADS";
	string SHOW_REMOVE_ADS_CONFIRMATION = "SHOW_REMOVE_ADS_CONFIRMATION";

	void Awake () {
		DontDestroyOnLoad (gameObject);
		// Unlike AdsManager, every Awake overwrites instance, so the newest copy wins.
		instance = this;
		GameAnalytics.Initialize ();
	}

	/// <summary>
	/// Reads return 0 until a value has been set.
	/// </summary>
	public int hasOfferedRemoveAds {
		get {
			return PlayerPrefs.GetInt (OFFER_REMOVE_ADS, 0);
		}
		set {
			PlayerPrefs.SetInt (OFFER_REMOVE_ADS, value);
		}
	}

	public int hasShowedRemoveAds {
		get {
			return PlayerPrefs.GetInt (SHOW_REMOVE_ADS_CONFIRMATION, 0);
		}
		set {
			PlayerPrefs.SetInt (SHOW_REMOVE_ADS_CONFIRMATION, value);
		}
	}
}

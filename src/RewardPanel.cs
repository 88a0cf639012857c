/*
 * Grants lives in two ways. A rewarded ad opens the reward wheel, and the wheel result is added to
 * BunnyBank and reported to analytics as a source. A daily reward opens the same wheel with a
 * different analytics label. While enabled, the lives label follows onBunnyAddEvent and shows ∞
 * when ads are unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardPanel : MonoBehaviour {

	public GameObject RewardsPanel; 
	public GameObject WatchAdPanel; 
	public GameObject NoInternet; 
	public GameObject NoAds; 
	public GameObject IapPanel; 
	public GameObject ConfirmationPanel; 
	public GuageArm arm;
	public DailyBonusController bonusController;
	public Text rewardedCountText;
	public Text bunniesCount;
	public string BunnyBankText;
	public bool hasSpinned=false;


	void OnEnable()
	{
		BunnyBank.onBunnyAddEvent += updateBunnyBankText;
		updateBunnyBankText();
	}

	void OnDisable()
	{
		BunnyBank.onBunnyAddEvent -= updateBunnyBankText;

	}

	void updateBunnyBankText()
	{
		// rewardedCountText shows the last reward held in the shared static, which reads 0 until a
		// reward is granted.
		bunniesCount.text = AdsManager.isAdUnlock == 1 ? "∞" : BunnyBankText + BunnyBank.GetBunnyCount().ToString();
		rewardedCountText.text = BunnyBank.REWARD_BUNNY_COUNT_TOTAL.ToString();
	}

	// Use this for initialization
	void Start () {

	}

	public void onBack()
	{
		// Looks the object up by name on each tap, so an object named "UIButtonSounds" with a
		// SetSoundVolume component must exist.
		GameObject.Find("UIButtonSounds").GetComponent<SetSoundVolume>().PlayUIButtonSound();
		// Destroying the panel runs OnDisable first, which unsubscribes from onBunnyAddEvent.
		Destroy(this.gameObject);
	}

	public void watchAdd()
	{
		GameObject.Find("UIButtonSounds").GetComponent<SetSoundVolume>().PlayUIButtonSound();
		// Removed first, so repeated taps still give one callback per ad.
		AdsManager.instance.onAdSuccess.RemoveListener(AdWatchedSuccessfully);
		AdsManager.instance.onAdSuccess.AddListener(AdWatchedSuccessfully);
		AdsManager.instance.ShowRewardedVideoAd();
	}

	/// <summary>
	/// Runs through AdsManager.onAdSuccess. It swaps the watch-ad panel for the wheel and makes the
	/// wheel's result pay out through RewardWheelSpun.
	/// </summary>
	public void AdWatchedSuccessfully()
	{
		Debug.Log("Watched Ad ");
		RewardsPanel.SetActive(true);
		WatchAdPanel.SetActive(false);
		// Removed first, so the spin reward is granted once per spin.
		bonusController.onWatchAddForLivesDone.RemoveListener(RewardWheelSpun);
		bonusController.onWatchAddForLivesDone.AddListener(RewardWheelSpun);

	}

	public void RewardWheelSpun(int rewardAmount)
	{
		BunnyBank.REWARD_BUNNY_COUNT_TOTAL=rewardAmount;
		// AddToBunniesBank raises onBunnyAddEvent, which redraws this panel's labels through
		// updateBunnyBankText.
		BunnyBank.AddToBunniesBank(rewardAmount);
		GAManager.instance.ResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "BunnyBank", rewardAmount, "WatchAdReward", "Bunny");

	}

	public void OnDailyReward()
	{
			RewardsPanel.SetActive(true);
			bonusController.onWatchAddForLivesDone.RemoveListener(DailyRewardWheelSpun);
			// Uses the same remove-then-add pattern as the ad path. Only the analytics item id
			// ("DailyReward") differs in the payout.
			bonusController.onWatchAddForLivesDone.AddListener(DailyRewardWheelSpun);

	}

	public void DailyRewardWheelSpun(int rewardAmount)
	{
		BunnyBank.REWARD_BUNNY_COUNT_TOTAL=rewardAmount;
		BunnyBank.AddToBunniesBank(rewardAmount);
		GAManager.instance.ResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "BunnyBank", rewardAmount, "DailyReward", "Bunny");

	}

	public void BuyRemoveAds()
	{
		GameObject.Find("UIButtonSounds").GetComponent<SetSoundVolume>().PlayUIButtonSound();
		// Replaces the watch-ad panel with the purchase panel.
		IapPanel.SetActive(true);
		WatchAdPanel.SetActive(false);
	}

}

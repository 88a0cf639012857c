using UnityEngine;
using UnityEngine.UI;
using System;

public class ShowAdManager : MonoBehaviour
{

	// Use this for initialization
	private DateTime currentDate;
	private DateTime oldDate;
   


	public Text timeString, videoAdsRewardText;
	public Text currencyTotal;
	public bool stop;

	/// <summary>
	/// SFX holders helper vairbales
	/// </summary>
	public AudioSource NotEnoughCoinsSfx, exchangeBunnySfx;
	private float hours, minutes, totalTime;
	private bool hasGotDiffrence = false;
	private float soundVolume;
	public bool isTimer = false; // to check whteher mania lives or camper lives

	public Image tenCover;                                                      // 10 btn cover used to fill color when it is enabled or clicked
	public Color clickedColor, originalColor;                                   // color holders for original and when its clicked
	private bool isBeingClicked;
	private float seconds = 60;
    int mgStartlvlNumber = 65;
    
	/// <summary>
	/// Sound volume is read once here, so a volume change made while this object exists is not
	/// picked up.
	/// </summary>
	void Start ()
	{

		if (isTimer) {

			getStamp ();

		}
        //its for the Abyss Bunny count
       
        if (currencyTotal != null)
        {

            currencyTotal.text = "Coins= " + BunnyBank.getVirtualCurrencyCount().ToString();


        }

		soundVolume = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat ("SOUNDVOLUME", 1);

	}

	/// <summary>
	/// On resume the refill countdown is recomputed from the saved timestamp, since time kept
	/// passing while the app was suspended.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{

		if (!isTimer) {
			return;
		}
		if (!pauseStatus) {

				
				getStamp ();

				GameManager.instance.lifeManager.updatText ();

		

		}
	}

	void getStamp ()
	{

		if (!isTimer) {
			return;
		}

		// The active state set here is overridden two lines later; only the empty text marks the
		// no-refill case.
		if (GameManager.instance.lifeTimer.shouldAddLife == 1) {
			timeString.gameObject.SetActive (true);
		} else {
			timeString.gameObject.SetActive (false);
		}

		getDiffrence ();

		timeString.gameObject.SetActive (true);
		if (GameManager.instance.lifeTimer.shouldAddLife == 0) {
			timeString.text = string.Empty;

		}


	}



	/// <summary>
	/// watches the ad when the watch ad button is pressed
	/// </summary>
	public void watchAd ()
	{
		
		
		//ad Show
		if (GameManager.instance.lifeManager.isTweenDone) {
			// Cleared here so a second tap cannot request another video before the first one
			// finishes.
			GameManager.instance.lifeManager.isTweenDone = false;
			AdsManager.instance.onAdSuccess.RemoveListener (onAdWatched);
			AdsManager.instance.onAdSuccess.AddListener (onAdWatched);
			AdsManager.instance.ShowRewardedVideoAd ();


		}

	}

	// A watched ad pays through this popup's reward wheel.
	void onAdWatched ()
	{
		GameManager.instance.lifeManager.isTweenDone = true;
		GetComponentInParent<RewardPanel> ().AdWatchedSuccessfully ();
	}

	/// <summary>
	/// this function is called when lives < 0 to calc the time difference and disables bunny
	/// </summary>
	public void waitForRefill ()
	{

		//when the charecter is dead and buns becomes zero 

		if (GameManager.instance.lifeTimer.shouldAddLife == 0) {

            // The timestamp is saved only on the transition to zero bunnies, so repeated calls do
            // not restart the countdown.
            if (BunnyBank.GetBunnyCount() == 0)
            {

                GameManager.instance.lifeTimer.shouldAddLife = 1;
                GameManager.instance.lifeTimer.SaveDate();
            }
		}


	}

	/// <summary>
	/// This functino is called when 10 btn is clicked to buy a bunny for the Abyss Bunny
	/// </summary>
	public void BuyWithCurrency ()
	{
		if (tenCover == null) {

			tenCover = GameObject.Find ("10 Cover").GetComponent<Image> ();
		}
		isBeingClicked = true;

        if (BunnyBank.getVirtualCurrencyCount() >= BunnyBank.CURRENCY_TO_BUNNY_RATE)
        {

            // The bunny is added before coins are removed; both use the same rate, e.g. 10 coins
            // for 1 bunny when the rate is 10.
            BunnyBank.AddToBunniesBank(1);
            BunnyBank.ReduceToVirtualCurrency(BunnyBank.CURRENCY_TO_BUNNY_RATE);
            //GA
            GAManager.instance.ResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "BunnyBank", 1f, "BuyBunny", "Bunny");
            GAManager.instance.ResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "Coins", BunnyBank.CURRENCY_TO_BUNNY_RATE, "BuyBunny", "Coin");

            if (currencyTotal != null)
            {
                Debug.Log("UPDATING COINS AMOUNT");
                currencyTotal.text = "Coins= " + BunnyBank.getVirtualCurrencyCount().ToString();
            }

            if (soundVolume > 0)
            {
                exchangeBunnySfx.Play();
            }


        }
        else
        {
            Debug.Log("Not enough Points" + BunnyBank.getVirtualCurrencyCount().ToString());

            if (soundVolume > 0)
            {
                NotEnoughCoinsSfx.Play();
            }

        }

      
    }


    public void SetCoverColor(bool isClicked)
    {

        if (isClicked)
        {


            tenCover.color = clickedColor;

        }
        else
        {
            tenCover.color = originalColor;
        }
    }


    // Update is called once per frame
    void Update()
    {
        // The refill countdown runs while the popup is open.
        getStamp();
    }




	public void playMiniGame ()
	{


        bool canPlayAny = false;
        int outOfNumber = 22;
        // Scans the mini games (build indexes 65 to 73) and keeps the highest unlocked index.
        for (int i = mgStartlvlNumber; i < 74; i++)
        {

            if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(i + "_unlocked", 0) == 1)
            {

                outOfNumber = i;

                canPlayAny = true;

            }


        }


        if (canPlayAny)
        {
            // The upper bound is exclusive, so it is one past the highest unlocked mini game.
            int ranNumber = UnityEngine.Random.Range(mgStartlvlNumber, outOfNumber + 1);
            GameObject.Find("UIButtonSounds").GetComponent<SetSoundVolume>().PlayUIButtonSound();
            Application.LoadLevel(ranNumber);

        }
        else
        {

            if (soundVolume > 0)
            {
                NotEnoughCoinsSfx.Play();
            }

        }


    }

	void getDiffrence ()
	{

		// seconds starts at 60, so this early return only happens after a finished countdown has
		// zeroed all three fields.
		if (minutes <= 0 && seconds <= 0 && hours <= 0) {
			minutes = 0;
			seconds = 0;
			hours = 0;

			return;
		}

		hasGotDiffrence = true;

		currentDate = System.DateTime.Now;
		long temp = Convert.ToInt64 (GameManager.instance.lifeTimer.getTime);
		DateTime oldDate = DateTime.FromBinary (temp);

		TimeSpan diffrence = currentDate - oldDate;


		if (GameManager.instance.lifeTimer.shouldAddLife == 1) {
			

			if (diffrence.TotalMinutes >= GameManager.instance.lifeTimer.refillMinutesPerOneLife || diffrence.TotalHours >= 1) {


				//if time has Passed refil 
				GameManager.instance.lifeTimer.shouldAddLife = 0;
                GameManager.instance.lifeManager.RewardBunnies();

				GameManager.instance.lifeManager.updatText ();

				return;

			}


		}


		// Example with 24 refill minutes and 5m20s elapsed: minutes = 24 - 6 = 18 and seconds = 60
		// - 20 = 40.
		minutes = GameManager.instance.lifeTimer.refillMinutesPerOneLife - (diffrence.Minutes + 1);

		hours = 0;
		seconds = 60 - diffrence.Seconds;
		timeString.text = TimeSpan.FromSeconds (minutes * 60 + seconds).ToString (@"mm\:ss");

	}

    public void Dismiss()
    {


        Debug.Log("Dismissed");


    }

    public void BuyRemoveAds()
    {

    }



	void OnDisable ()
	{

		if (GameManager.instance.lifeTimer.shouldAddLife == 1) {

		
		}


	}
}

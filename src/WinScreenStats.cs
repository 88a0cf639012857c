/*
 * Runs the level win screen. Setters fill in the badges and counts, then startAnimatingHappyMeter
 * flies a particle to the happy meter, and once it lands FixedUpdate lerps the meter toward
 * happyMeterPoints, a 0 to 1 fraction. When the meter settles, onFillingDone either slides the
 * heart over for a full meter or goes straight to heartReached. heartReached plays the coin
 * animation if a reward is pending, or else shows the result ribbon and stats. Coins fly out one
 * at a time and then into the currency badge, each arrival raising the shown total. Invoke calls
 * and coroutines chain these timed stages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

public class WinScreenStats : MonoBehaviour {

    public GameObject bunnyKilledBadge;
    public GameObject cagedAnimalsBadge;
    public GameObject virtualCurrencyBadge;
    public GameObject portalBadge;
        
    public Text KilledBunnies;
    public Text Pickups;
    public Text OrderFollowed;

    public Text bunnyBank;

    public Text currencyRewardText;
    public Text totalCurrencyCountText;

    public Text currencyPointTweener;
    public Text killedBunniesTweener;

    public float happyMeterSpeed;
    public Image happyMeter;
    public Image happyMeterGlow;
    public Image heartFiller;
    public Transform targetHeart;
    public float heartMoveSpeed = 1;
    public float heartScaleSpeed = 1;
    public float coinsAnimTime = 0.2f;
    public float happyMeterParticlesSpeed = 1;

    /// <summary>
    /// Target fill fraction; capped at 1 before the meter animates.
    /// </summary>
    public float happyMeterPoints;
    public Text happyMeterPointsText;
    public NumberAdSourceToSink _numberTween;

    public Transform coinsPrefab;
    public AudioSource _coinSound;
    public AudioSource rewardSound;

    public AudioClip AudioForFull;
    public AudioClip AudioNormal;

    float diffrence = -.001f;
    public float mgPopupDelay = 2;
    public Transform _initialPositionPositionCoins;
    public Transform[] targetCoins;
    /// <summary>
    /// Spawned coins in spawn order; onCoinReached indexes them by arrival count.
    /// </summary>
    List<Transform> coins = new List<Transform>();
    public float coinsToBadgeDelay = 1;
    public float showButtonsDelay = 0.5f;

    public Sprite cagedUnlock;
    public GameObject bunnyBankAvatar;
    [HideInInspector]
    public int currencyReward;
    [HideInInspector]
    public bool isNewMgUnlocked;

    public GameObject LightsParent;
    public Transform particleInititalPos;
    public Transform particleDestination;

    public Text titleResultText;
    public GameObject resultsRibbon;
    public GameObject[] resultTexts;

    public string[] titleResultValues;

    public bool isFirstLevel;

    Transform particle;
    /// <summary>
    /// Gates FixedUpdate's filling until the particle's flight time has passed.
    /// </summary>
    bool canFillScoreBar;

   private static string PREF_LAUNCH_COUNT = "PREF_LAUNCH_COUNT";
    /// <summary>
    /// Stored in PlayerPrefs with default 0, so it persists across sessions; it is incremented each
    /// time the buttons panel shows.
    /// </summary>
    public static int CurrentGameLaunch
    {
        get { return PlayerPrefs.GetInt(PREF_LAUNCH_COUNT, 0); }
        set { PlayerPrefs.SetInt(PREF_LAUNCH_COUNT, value); }
    }
    void Awake()
    {
    }
    void Start() {
        resultsRibbon.SetActive(false);
        DisableAllResultsText();
    }
    void OnEnable()
    {
        cagedAnimalsBadge.SetActive(true);
        portalBadge.SetActive(true);
        // Both badges start dimmed to grey; setCageState and setTeleportValue restore white when
        // earned.
        portalBadge.transform.GetChild(0).GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 1);
        cagedAnimalsBadge.transform.GetChild(0).GetComponent<Image>().color = new Color(0.3f,0.3f,0.3f,1);
    }
    public void setKilledBunnies(int count) {
        KilledBunnies.text = count.ToString();
        
    }
    public void setPickupsCount(string count){
        Pickups.text = count;
        
    }
    
    public void setOrderFollowed(string count) {
        OrderFollowed.text = count;
    }

    /// <summary>
    /// The badge is shown in both branches; the text is the bank's current total, not the count
    /// argument.
    /// </summary>
    public void setCurrencyReward(int count) {
        if (currencyReward > 0)
        {
            virtualCurrencyBadge.SetActive(true);
        }
        else
        {
            virtualCurrencyBadge.SetActive(true);
        }
        currencyRewardText.text = BunnyBank.getVirtualCurrencyCount().ToString();
    }
    public void setHappyMeterPoints(float points) {

        happyMeterPoints = points;
        // A full meter pays BunnyBank's base reward into the bank here. It also records
        // currencyReward, which drives the coin animation, logs it as an analytics coin source and
        // plays the full-meter sound.
        if (points >= 1)
        {
            points = 1;
            happyMeterPoints = 1;
            UnityEngine.Debug.Log("Valid for currency Reward");
            BunnyBank.AddToVirtualCurrency(BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE);
            currencyReward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE;
            GAManager.instance.ResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source,"Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE,"LevelComplete","Coin" );
            // Sounds play only when the stored sound volume, default 1, is above zero.
            if (ObscuredPrefs.GetFloat("SOUNDVOLUME", 1) > 0)
            {
                rewardSound.PlayOneShot(AudioForFull);
            }
        }
        else
        {
            if (ObscuredPrefs.GetFloat("SOUNDVOLUME", 1) > 0)
            {
                rewardSound.PlayOneShot(AudioNormal);
            }
        }  
    }
    public void setCageState(bool state) {
        if (state) {
           cagedAnimalsBadge.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        } 
    }
    public void setCageValue(bool saved) {
        if (saved) {
            // The unlocked sprite is swapped in only when every animal was saved, as checked in
            // onCoinReached.
            cagedAnimalsBadge.transform.GetChild(0).GetComponent<Image>().sprite = cagedUnlock;
        }
    }
    public void setBunnyKilledValue(bool killed,int count)
    {
        bunnyKilledBadge.SetActive(true);
        // The shown number is the stored lost-bunny toll; count only feeds the "+count" tweener.
        KilledBunnies.text = ObscuredPrefs.GetInt("BUNNYLOSTTOLL", 0).ToString();
        if (killed)
        {
            killedBunniesTweener.text = "+" + count;
            killedBunniesTweener.gameObject.SetActive(true);
            LeanTween.scale(killedBunniesTweener.gameObject, new Vector3(1.3f,1.3f,1.3f), 1);
        }
    }
    public void setTeleportValue(bool unlock)
    {
        if (unlock)
        {
            portalBadge.transform.GetChild(0).GetComponent<Image>().color = new Color(1,1,1,1);
        }
    }
    public void setPickUpOrderValue(bool saved)
    {        
            
    }
    public void startAnimatingHappyMeter()
    {
        gameObject.SetActive(true);
        happyMeter.fillAmount = 0;
        happyMeterGlow.fillAmount = 0;
        heartFiller.fillAmount = 0;

        // The first level always shows a full meter and a base reward, whatever points were set.
        if (isFirstLevel)
        {
            happyMeterPoints = 1;
            currencyReward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE;
        }



       happyMeterGlow.GetComponent<Image>().material.SetFloat("_ShineLocation", 0);

        if (happyMeterPoints > 1)
        {
            happyMeterPoints = 1;
            
        }
        
        setHappyMeter();
    }
    public void setHappyMeter() {
        // The particle travels happyMeterParticlesSpeed seconds, and the fill is enabled after
        // that same delay, so the meter starts as it lands.
        particle = Instantiate(PickupManager.Instance.pickupTrailWinScreen);
        particle.position = particleInititalPos.position;
        LeanTween.move(particle.gameObject, particleDestination.position, happyMeterParticlesSpeed).setOnComplete(ParticleReached);
        Invoke("SetBoolforHappyMeterFiller", happyMeterParticlesSpeed);
    }
    void ParticleReached()
    {

        // Only the latest particle is kept in the field, so the destroy hits that one.
        Invoke("destroyParticle", 0.5f);
       
    }
    void SetBoolforHappyMeterFiller()
    {
        canFillScoreBar = true;
    }
    void destroyParticle()
    {
        Destroy(particle.gameObject);
    }
    public void UpdateScoreBar()
    {
        
        // Each fixed step closes a happyMeterSpeed share of the gap. For example, with speed 0.1
        // and target 1 the fill goes 0, 0.1, 0.19, 0.271.
        happyMeter.fillAmount = Mathf.Lerp(happyMeter.fillAmount, happyMeterPoints, happyMeterSpeed); 
        // The glow starts from the meter's freshly updated fill, so it runs one step ahead of the
        // meter.
        happyMeterGlow.fillAmount = Mathf.Lerp(happyMeter.fillAmount, happyMeterPoints, happyMeterSpeed);
        heartFiller.fillAmount = Mathf.Lerp(heartFiller.fillAmount, happyMeterPoints, happyMeterSpeed);
        happyMeterGlow.GetComponent<Image>().material.SetFloat("_ShineLocation", happyMeter.fillAmount);
        // The "00" format pads to two digits: 0.05 gives "05", 0.57 gives "57" and 1 gives "100".
        happyMeterPointsText.text = (happyMeter.fillAmount * 100).ToString("00") + "%";
        // Filling stops within 0.05 of the target; onFillingDone then snaps the fill exactly,
        // which makes the next FixedUpdate clear canFillScoreBar.
        if (happyMeter.fillAmount >= happyMeterPoints - 0.05f)
        {
            onFillingDone();
            UnityEngine.Debug.Log("OnDone");
        }

    }
    void FixedUpdate()
    {
       
        if (happyMeter.fillAmount < happyMeterPoints && canFillScoreBar)
        {
            UpdateScoreBar();
        }
        else if (happyMeter.fillAmount >= happyMeterPoints && canFillScoreBar)
        {
            canFillScoreBar = false;
            // A meter with nothing to fill (points of 0 or less) is done at once.
            if (happyMeterPoints <= 0) { onFillingDone(); }
        }
    }

    void AnimateHappyMeter() {
    }

    void onFillingDone()
    {
        happyMeter.fillAmount = happyMeterPoints;
        happyMeterGlow.fillAmount = happyMeterPoints;
        happyMeterPointsText.text = (happyMeter.fillAmount * 100).ToString("00") + "%";

        // Only a full meter slides the heart out; heartReached runs as the tween's completion
        // after heartMoveSpeed seconds.
        if (happyMeterPoints >= 1f)
        {
            heartFiller.fillAmount = 1;
            LeanTween.moveX(heartFiller.transform.parent.gameObject, targetHeart.transform.position.x, heartMoveSpeed).setOnComplete(heartReached).setEase(LeanTweenType.easeInOutExpo);
        }
        else
        {
            heartReached();

        }
    }

    void heartReached() {
        LeanTween.scale(heartFiller.transform.parent.gameObject, new Vector3(1.1f, 1.1f, 1), heartScaleSpeed);
        if (isNewMgUnlocked)
        {
            Invoke("showMgPopup", mgPopupDelay);
        }
        // The base reward was already added to the bank, so the text starts from the pre-reward
        // total and the coins count it back up.
        if (currencyReward > 0)
        {
            currencyRewardText.text = (BunnyBank.getVirtualCurrencyCount() - BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE).ToString();
            StartCoroutine(startCoinsAnimation());
        }
        else
        {
            setResultText();
            StartCoroutine(setResultScreenStats());
        }
    }
    void setResultText()
    {
        // Ribbon text by fraction: 1 or more picks index 0, 0.8 up to 1 picks 1, 0.5 up to 0.8
        // picks 2, and below 0.5 picks 3, so resultTexts needs four entries.
        if (happyMeterPoints >= 1)
        {
            resultsRibbon.SetActive(true);
            EnableResultsText(0);
           
        }
        else if(happyMeterPoints >= 0.8f && happyMeterPoints < 1)
        {
            resultsRibbon.SetActive(true);

            EnableResultsText(1);
        }
        else if(happyMeterPoints >= 0.5f && happyMeterPoints < 0.8f)
         {
            resultsRibbon.SetActive(true);

            EnableResultsText(2);
         }
         else if (happyMeterPoints < 0.5f)
         {
            resultsRibbon.SetActive(true);
            EnableResultsText(3);
        }
    }
    void EnableResultsText(int index)
    {
        DisableAllResultsText();
        resultTexts[index].SetActive(true);
    }
    void DisableAllResultsText()
    { 
        for (int i = 0; i < resultTexts.Length; i++)
        { 
            resultTexts[i].SetActive(false);            
        } 
    }
    IEnumerator startCoinsAnimation() {

        // One coin spawns every 0.1 seconds. Targets are cycled by index modulo, so with three
        // targets coin 4 goes to target 1, and targetCoins must not be empty.
        for (int i = 0; i < currencyReward; i++)
        {
            coins.Add(Instantiate(coinsPrefab));
            coins[i].transform.parent = gameObject.transform;
            coins[i].transform.localScale = new Vector3(1, 1, 1);
            coins[i].transform.position = _initialPositionPositionCoins.position;
            LeanTween.move(coins[i].gameObject, targetCoins[i % targetCoins.Length].position, coinsAnimTime);
            coins[i].GetComponent<Coin>().reduceSpeed = true;
            yield return new WaitForSeconds(0.1f);
        }
        StartCoroutine(sendCoinsToBadge());

    }
    IEnumerator sendCoinsToBadge()
    {
        // Result text and stats start only after coinsToBadgeDelay, while the coins then leave one
        // per coinsAnimTime.
        yield return new WaitForSeconds(coinsToBadgeDelay);
        setResultText();
        StartCoroutine(setResultScreenStats());
        for (int i = 0; i < currencyReward; i++)
        {
            LeanTween.move(coins[i].gameObject, virtualCurrencyBadge.transform.position, coinsAnimTime).setOnComplete(onCoinReached);
            yield return new WaitForSeconds(coinsAnimTime);
        }



    }
    /// <summary>
    /// Counts coin arrivals; it is never reset here.
    /// </summary>
    int counter = 0;
    void onCoinReached()
    {
        coins[counter].gameObject.SetActive(false);
        coins[counter].GetComponent<Coin>().stop();
        counter++;
        if (ObscuredPrefs.GetFloat("SOUNDVOLUME", 1) > 0)
        {
            _coinSound.Play();
        }
        LeanTween.scale(virtualCurrencyBadge.gameObject, new Vector3(1.1f, 1.1f, 1.1f),0.1f).setOnComplete(scaleDone);
        // The total rises by one per arrival. For example, with a bank of 60 after a base reward
        // of 10, it shows 51 up to 60.
        currencyRewardText.text = (BunnyBank.getVirtualCurrencyCount() + counter - BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE).ToString();
        // The "+reward" tweener appears only with the last coin's arrival.
        if (counter == currencyReward)
        {
            currencyPointTweener.text = "+"+currencyReward;
            currencyPointTweener.gameObject.SetActive(true);
            LeanTween.scale(currencyPointTweener.gameObject, new Vector3(1.3f, 1.3f, 1.3f), 1).setOnComplete(tweenerScaleDone);
        }

        // The badge checks rerun on every coin arrival.
        setCageState(GameState.Instance.CagedAnimalsInScene.Length > 0 ? true : false);
        setCageValue(GameState.Instance.AnimalsCount == GameState.Instance.CagedAnimalsInScene.Length ? true : false);
      
        setTeleportValue(isNewMgUnlocked);
    }
    void scaleDone()
    {
        virtualCurrencyBadge.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    void tweenerScaleDone()
    {
    }
        void startNumberTween()
    {
        // Sets the percent text to the reward and starts the number tween toward it.
        happyMeterPointsText.text = currencyReward.ToString();
        _numberTween.targetNumber = currencyReward;
        _numberTween.startNumbersAnimation();
    }
    /// <summary>
    /// The refill panel appears after showButtonsDelay, and the buttons panel after a second
    /// showButtonsDelay, unless the new mini game's popup shows it.
    /// </summary>
    IEnumerator setResultScreenStats() {
       
        setCurrencyReward(currencyReward);
        setBunnyKilledValue(GameState.Instance.lostBunnies == 0 ? false : true, GameState.Instance.lostBunnies);
        yield return new WaitForSeconds(showButtonsDelay);
        WinScreenManager.Instance.RefillPanel.gameObject.SetActive(true);
        showBunnyBankAvatar();
        if (!isNewMgUnlocked)
        {
            Invoke("showButtonsPanel", showButtonsDelay);
        }
    }
    void showBunnyBankAvatar()
    {
        bunnyBankAvatar.SetActive(true);
        bunnyBank.text = BunnyBank.GetBunnyCount().ToString();
        // An ad-unlock value of 1 shows an infinity sign instead of the bunny count.
        if (AdsManager.isAdUnlock == 1)
        {
            bunnyBank.text = "∞";
        }
    }
    void showMgPopup()
    {
        UIManager_inGame.instance.myPopUpMiniGameNotice.SetActive(true);
        // After the mini game popup, the buttons panel shows mgPopupDelay seconds later, replacing
        // the path in setResultScreenStats.
        Invoke("showButtonsPanel", mgPopupDelay);
    }
    void showButtonsPanel()
    {
        WinScreenManager.Instance.panelShareControls.SetActive(true);
        // The level-end ad shows only once the stored count exceeds 3, meaning from the fifth time
        // this panel appears.
        if (CurrentGameLaunch > 3)
        {
            AdsManager.instance.Show_LevelEnd_Ads();
        }

        CurrentGameLaunch++;
    }
}

/*
 * Runs a timed mini-game in which the player clicks platforms in a required order. Each round
 * spawns a random level prefab, and the player must click its platforms in the order stored in the
 * paired NeededResult. StartGame begins the first round through ChooseRandomLevel; its coroutine
 * destroys the previous level, may raise the difficulty tier, waits, spawns the next level and
 * restarts the clock. Clicks arrive through CheckSelectedPlatform, which moves each correct
 * platform into a result slot and completes the round once every needed value is matched. A wrong
 * click or an expired clock costs a bunny through LoseBunny, and when none are left WinScreen
 * records numberOfRounds as the score, updates the saved best and pays out coins.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class GameManager_PA : MonoBehaviour
{
    public string miniGameName;

    public int neededRounds;
    public int numberOfRounds;
    /// <summary>
    /// Remaining lives; UpdateUIKeys maps the values 2, 1 and 0 to hiding the three bunny icons in
    /// turn.
    /// </summary>
    public int numberOfBunniesLeft;

    // UI Elements
    public GameObject[] uiBunnyHappy;
    public GameObject winScreen;
    public Text numberOfRoundsTxt;
    public Text numberOfRoundsWinTxt;
    public Text gameTimerTxt;
    public Image clockDial;

    //Game Timer
    public float gameTimeLength;
    /// <summary>
    /// Counts down from gameTimeLength only while isClockOn is set, and is refilled on every lost
    /// bunny and every completed round.
    /// </summary>
    public float gameTimer;
    public bool isGameActive;

    //result slots
    public Transform[] resultSlots;

    //Game levels
    public GameObject[] gameEasyLevels;
    public GameObject[] gameMediumLevels;
    public GameObject[] gameHardLevels;

    //game needed values;
    public NeededResult[] gameEasyLevelNeededValues;
    public NeededResult[] gameMediumLevelNeededValues;
    public NeededResult[] gameHardLevelNeededValues;
    /// <summary>
    /// The NeededResult of the spawned level, taken from the array for its difficulty at the same
    /// index as the prefab.
    /// </summary>
    public NeededResult currentLevelNeededValues;

    //random level values;
    public int randomLevelValue;


    //Result Values
    public int currentResultSlot;

    //Current Level
    public LevelManager_PA myCurrentLevel;

    //Higher difficulty values
    public bool isEasyLevels;
    public bool isMeduimLevels;
    public bool isHardLevels;

    /// <summary>
    /// Counts tier raises: 0 while on easy and 1 after the switch to medium; the switch to hard
    /// leaves it at 1.
    /// </summary>
    public int difficultyCount;
    /// <summary>
    /// Rounds won in the current tier, compared with upperDifficultyNeededScore before each level
    /// spawns and reset to 0 when the tier rises.
    /// </summary>
    public int scoreForDifficulty;
    public int upperDifficultyNeededScore;
    public float timeBetweenRounds;

    /// <summary>
    /// Gates the countdown in Update; it is off between rounds so the clock cannot run out while
    /// the next level is being prepared.
    /// </summary>
    public bool isClockOn;
    public GameObject txtHarder;

    //Level Records Prefs
    public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;

    /// <summary>
    /// Scene build index, used to pick this level's key from myLevelPlayerPrefsStrings for the
    /// saved best score.
    /// </summary>
    public int currentLevelIndex;
    public float currentLevelHighScore;
    public GameObject txtNewHighScore;

    //First time click checker
    public bool isFirstClick;

    //High Score Panel
    public GameObject HighScore;
    public Text txtHighScore;
    public Text txtCoinsCurrency;

    //Audio Clips
    public AudioClip loseRoundSound;
    public AudioClip WinRoundSound;
    public AudioClip clickOnPlatformSound;

    //Platform Transport Speed
    public float platMovingTime = 0.3f;
    /// <summary>
    /// Third child of the coin counter's parent; PlayCoinAnimation pulses it once per coin paid.
    /// </summary>
    GameObject Coin;
    int reward;




    void StartGame()
    {
        isGameActive = true;
        ChooseRandomLevel();
    }

    void Start()
    {
        // Play starts on easy levels with a full clock, and currentLevelIndex must be set before
        // LoadHighScore reads the key for it.
        isEasyLevels = true;
        gameTimer = gameTimeLength;
        currentLevelIndex = Application.loadedLevel;

        LoadHighScore();
    }

    public void FirstTimeClick()
    {
        isFirstClick = true;
    }

    void CheckWinOrLose()
    {
        WinScreen();
    }

    void WinScreen()
    {
        // Hides the game, shows the win screen and crowd reaction for numberOfRounds, and hands
        // the same value to LevelRecordingManager as the level score.
        GiveSocialComunicatorData();

        isGameActive = false;
        winScreen.SetActive(true);
        winScreen.GetComponent<Animation>().Play("anim_WinScreen");
        winScreen.SendMessage("StartFadeEffect");

        CrowdReaction myCrowdReaction = FindObjectOfType(typeof(CrowdReaction)) as CrowdReaction;

        myCrowdReaction.SendMessage("ShowCrowdReaction", numberOfRounds);

        LevelRecordingManager myLevelRecording = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
        myLevelRecording.levelScore = numberOfRounds;
        myLevelRecording.SendMessage("OnLevelComplete");

        Coin = txtCoinsCurrency.transform.parent.GetChild(2).gameObject;
        // Beating the stored best saves it, shows the new-best marker and pays base times
        // multiplier coins. Otherwise only the base amount is paid and the old best is shown
        // floored. Each branch logs its own amount as a Coins source event.
        if (numberOfRounds > currentLevelHighScore)
        {
            currentLevelHighScore = numberOfRounds;
            SaveHighScore();
            txtHighScore.text = currentLevelHighScore.ToString();
            txtNewHighScore.SetActive(true);
            HighScore.SetActive(true);

            //currency additions
            AdsManager.instance.isHighScore = true;
            reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER;
            BunnyBank.AddToVirtualCurrency(reward);

            GAManager.instance.ResourceEvent
                (GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER,
                                                "MiniGameReward", "Coin");



        }
        else {

            //currency additions
            reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG;
            BunnyBank.AddToVirtualCurrency(reward);

            GAManager.instance.ResourceEvent
                (GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG,
                                                "MiniGameReward", "Coin");
            txtHighScore.text = Mathf.Floor(currentLevelHighScore).ToString();
            HighScore.SetActive(true);

            UploadHighScore();
        }
        // Counts the display up to the reward chosen in whichever branch ran.
        StartCoroutine(PlayCoinAnimation());
    }

    IEnumerator PlayCoinAnimation()
    {
        // After a one-second pause each coin takes 0.2 s: a pulse, then the counter text set to i
        // + 1. With reward 5 the text reads 1 to 5 and finishes 2 s after the start.
        yield return new WaitForSeconds(1f);
        for (int i =0; i < reward; i++)
        {
            yield return new WaitForSeconds(0.2f);
            EachCoinAnimation();
            txtCoinsCurrency.text = (i + 1).ToString();
        }
    }

    void EachCoinAnimation()
    {
        // Grows the coin to 1.3 over 0.2 s, and scaleDone snaps it back to 1, giving one pulse per
        // call.
        LeanTween.scale(Coin, new Vector3(1.3f, 1.3f, 1.3f), 0.2f).setOnComplete(scaleDone);

    }
    void scaleDone()
    {
        Coin.transform.localScale = new Vector3(1, 1, 1);
    }

    void GiveSocialComunicatorData()
    {
    }

    void LoadHighScore()
    {
        // When nothing is saved under this scene's key, the current numberOfRounds is taken as the
        // best.
        currentLevelHighScore = ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], numberOfRounds);
    }

    void SaveHighScore()
    {
        // Stores numberOfRounds rather than currentLevelHighScore; the only caller has just made
        // the two equal.
        ObscuredPrefs.SetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], numberOfRounds);

        UploadHighScore();
    }

    void UploadHighScore()
    {
    }

    void Update()
    {
        // The clock runs only while isClockOn is set, and it stops moving once it reaches zero or
        // below.
        if (gameTimer > 0 && isClockOn)
        {
            gameTimer -= Time.deltaTime;
        }

        // The fraction of time left drives the dial: with gameTimeLength 10 and gameTimer 2.5 the
        // fill is 0.25.
        float tempCurrentTimer = gameTimer / gameTimeLength;

        clockDial.fillAmount = tempCurrentTimer;

        // LoseBunny refills gameTimer, so one expiry costs one bunny rather than one per frame.
        if (gameTimer <= 0 && isGameActive == true)
        {
            LoseBunny();
        }
    }
    void LoseBunny()
    {
        numberOfBunniesLeft -= 1;

        // Platforms already matched stop counting; the next level starts again from the first
        // needed value.
        currentResultSlot = 0;

        // WinScreen clears isGameActive, which stops Update and Platform_PA from driving further
        // rounds.
        if (numberOfBunniesLeft <= 0)
        {
            WinScreen();
        }

        UpdateUIKeys();

        //lose sound pop
        GetComponent<AudioSource>().clip = loseRoundSound;
        GetComponent<AudioSource>().Play();

        gameTimer = gameTimeLength;

        // The clock stays off until StartChooseRandomLevel has waited out the pause and spawned
        // the next level.
        isClockOn = false;

        ChooseRandomLevel();
    }
    void UpdateUIKeys()
    {
        // Counts outside 0 to 2 change no icon.
        if (numberOfBunniesLeft == 2)
        {
            uiBunnyHappy[0].SetActive(false);
        }

        if (numberOfBunniesLeft == 1)
        {
            uiBunnyHappy[1].SetActive(false);
        }

        if (numberOfBunniesLeft == 0)
        {
            uiBunnyHappy[2].SetActive(false);
        }
    }

    void ChooseRandomLevel()
    {
        StartCoroutine(StartChooseRandomLevel());

    }

    IEnumerator StartChooseRandomLevel()
    {

        // The old level is destroyed before the waits below, so the lookup at the end finds the
        // new level's LevelManager_PA.
        if (myCurrentLevel != null)
        {
            myCurrentLevel.SelfDestory();
        }

        // Raises the tier when exactly upperDifficultyNeededScore rounds were won in it, going
        // from easy to medium first and then from medium to hard. Each raise shows txtHarder for 2
        // s. Hard rounds leave scoreForDifficulty unchanged.
        if (scoreForDifficulty == upperDifficultyNeededScore)
        {

            if (difficultyCount == 0)
            {
                scoreForDifficulty = 0;
                isEasyLevels = false;
                isMeduimLevels = true;

                difficultyCount = 1;

                txtHarder.SetActive(true);

                yield return new WaitForSeconds(2f);

                txtHarder.SetActive(false);

            }

            else if (difficultyCount == 1)
            {
                scoreForDifficulty = 0;
                isMeduimLevels = false;
                isHardLevels = true;

                txtHarder.SetActive(true);
                yield return new WaitForSeconds(2f);
                txtHarder.SetActive(false);
            }
        }

        // The pause between rounds; the clock is switched on only after it.
        yield return new WaitForSeconds(timeBetweenRounds);

        isClockOn = true;

        // Only one tier flag is set at a time, so one of these three blocks spawns the level at
        // the origin. Each prefab array and its NeededResult array must line up by index and
        // length.
        if (isEasyLevels)
        {
            randomLevelValue = AdvancedRandom.Range(0, gameEasyLevels.Length);

            Instantiate(gameEasyLevels[randomLevelValue], new Vector3(0, 0, 0), Quaternion.identity);
            currentLevelNeededValues = gameEasyLevelNeededValues[randomLevelValue];
        }

        if (isMeduimLevels)
        {
            randomLevelValue = AdvancedRandom.Range(0, gameMediumLevels.Length);

            Instantiate(gameMediumLevels[randomLevelValue], new Vector3(0, 0, 0), Quaternion.identity);
            currentLevelNeededValues = gameMediumLevelNeededValues[randomLevelValue];
        }

        if (isHardLevels)
        {
            randomLevelValue = AdvancedRandom.Range(0, gameHardLevels.Length);

            Instantiate(gameHardLevels[randomLevelValue], new Vector3(0, 0, 0), Quaternion.identity);
            currentLevelNeededValues = gameHardLevelNeededValues[randomLevelValue];
        }

        myCurrentLevel = FindObjectOfType(typeof(LevelManager_PA)) as LevelManager_PA;
    }

    IEnumerator TransportPlatform(GameObject plat, Vector3 targetPosition)
    {
        Vector3 startingPosition = plat.transform.position;
        Vector3 startingScale = plat.transform.localScale;
        // The negative target scale shrinks the platform to 0.6 and mirrors it on every axis.
        Vector3 targetScale = new Vector3(-0.6f, -0.6f, -0.6f);
        float totalTime = 0;

        while (totalTime < platMovingTime)
        {
            // t is totalTime / platMovingTime. With 0.3 s and 0.1 s frames it takes the values 0,
            // 0.33 and 0.67, so the lines after the loop set the exact end values.
            plat.transform.position = Vector3.Lerp(startingPosition, targetPosition, totalTime / platMovingTime);
            plat.transform.localScale = Vector3.Lerp(startingScale, targetScale, totalTime / platMovingTime);

            yield return null;

            totalTime += Time.deltaTime;
        }

        plat.transform.position = targetPosition;
        plat.transform.localScale = targetScale;
    }

    IEnumerator WaitAndMoveLevel()
    {
        // Waiting 1.25 times the move time, 0.375 s for 0.3, lets the last platform finish its
        // move before the level is destroyed.
        yield return new WaitForSeconds(platMovingTime * 1.25f);

        ChooseRandomLevel();
    }

    //Game Logic Getting The Platform Value

    public void CheckSelectedPlatform(int platformValue, GameObject platformGameObject)
    {

        Debug.Log(currentResultSlot);

        // currentResultSlot indexes both the needed values and resultSlots, so resultSlots needs
        // as many entries as the longest sequence. A match moves the platform to the slot for that
        // step and plays the click sound.
        if (platformValue == currentLevelNeededValues.neededResult[currentResultSlot])
        {
            StartCoroutine(TransportPlatform(platformGameObject, new Vector3(resultSlots[currentResultSlot].transform.position.x, resultSlots[currentResultSlot].transform.position.y, resultSlots[currentResultSlot].transform.position.z)));
            currentResultSlot += 1;

            //click on plat sound pop
            GetComponent<AudioSource>().clip = clickOnPlatformSound;
            GetComponent<AudioSource>().Play();
        }
        else if (platformValue != currentLevelNeededValues.neededResult[currentResultSlot])
        {
            // A wrong value costs a bunny and sets currentResultSlot back to 0.
            LoseBunny();
        }

        // All values are matched, so the round counts, the clock is refilled and stopped, and the
        // next level follows via WaitAndMoveLevel.
        if (currentResultSlot == currentLevelNeededValues.neededResult.Length)
        {
            numberOfRounds++;
            currentResultSlot = 0;
            gameTimer = gameTimeLength;
            isClockOn = false;

            // Only easy and medium rounds count toward the next tier.
            if (isEasyLevels || isMeduimLevels)
            {
                scoreForDifficulty += 1;
            }
            numberOfRoundsTxt.text = numberOfRounds.ToString();
            numberOfRoundsWinTxt.text = numberOfRounds.ToString();

            StartCoroutine("WaitAndMoveLevel");

            //win round sound
            GetComponent<AudioSource>().clip = WinRoundSound;
            GetComponent<AudioSource>().Play();
        }
    }
}

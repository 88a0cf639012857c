/*
 * Runs a sequence-repeat mini-game in which each round appends one random horn index to the shared
 * HornChainContainer_SS, plays the whole stored sequence back and then lets the player repeat it
 * by clicking horns. StartGame waits 1.2 s and calls RunAll, which builds and plays the round.
 * Horn_SS clicks come back through CompareResults while isRoundOn is set. Matching the whole
 * sequence starts NextRound, which raises gameRound and calls RunAll again. A wrong horn ends the
 * game through WinScreen, where gameRound becomes the score, the saved best is updated and coins
 * are paid.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager_SS : MonoBehaviour
{
    public string miniGameName;

    //game stuffs

    public HornChainContainer_SS myHornChainContainer;
    public Horn_SS[] myHorns;
    public GameObject winScreen;

    //game play
    public bool isRoundOn;

    public float timeBetweenHornPlays;
    public float timeBetweenRounds = 3f;

    public int nextHornValue;
    public int currentHornNumber;
    public int gameRound;
    /// <summary>
    /// Next free slot in the horn sequence; Start resets it to 0 so the first value lands at index
    /// 0.
    /// </summary>
    public int currentChainContainer = 1;
    public int neededRoundsToWin;

    public Text gameRoundTxt;
    public Text gameWinRoundTxt;

    public GameObject listenTxt;
    public GameObject playTxt;
    public GameObject niceTxt;
    public GameObject ReadyTxt;

    //Level Records Prefs
    public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;

    public int currentLevelIndex;
    public float currentLevelHighScore;
    public GameObject txtNewHighScore;

    //High Score Panel
    public GameObject HighScore;
    public Text txtHighScore;
    public Text txtCoinsCurrency;


    public bool isGameActive;
    GameObject Coin;
    int reward;

    void Start()
    {

        gameRound = 1;

        gameRoundTxt.text = gameRound.ToString();
        gameWinRoundTxt.text = gameRound.ToString();

        currentChainContainer = 0;

        myHornChainContainer = FindObjectOfType(typeof(HornChainContainer_SS)) as HornChainContainer_SS;
        currentLevelIndex = Application.loadedLevel;

        LoadHighScore();
    }

    void StartGame()
    {
        isGameActive = true;
        StartCoroutine(StartWait());

    }

    IEnumerator StartWait()
    {
        yield return new WaitForSeconds(1.2f);
        RunAll();
    }

    void CheckWinOrLose()
    {
        WinScreen();
    }

    void HideAllHorns()
    {
        // Starts at index 1, matching GetRandomNumber, which never picks horn 0.
        for (int i = 1; i < myHorns.Length; i++)
        {
            myHorns[i].SendMessage("HideHorn");
        }
    }

    void WinScreen()
    {
        GiveSocialComunicatorData();

        isGameActive = false;
        HideAllHorns();

        winScreen.SetActive(true);
        winScreen.GetComponent<Animation>().Play("anim_WinScreenMG");
        winScreen.SendMessage("StartFadeEffect");

        CrowdReaction myCrowdReaction = FindObjectOfType(typeof(CrowdReaction)) as CrowdReaction;

        myCrowdReaction.SendMessage("ShowCrowdReaction", gameRound);

        LevelRecordingManager myLevelRecording = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
        myLevelRecording.levelScore = gameRound;
        myLevelRecording.SendMessage("OnLevelComplete");

        Coin = txtCoinsCurrency.transform.parent.GetChild(2).gameObject;

        // A new best is saved and pays base times multiplier coins, with the new-best marker shown
        // and the HighScore panel hidden. Otherwise base coins are paid and the floored old best
        // is shown.
        if (gameRound > currentLevelHighScore)
        {
            currentLevelHighScore = gameRound;
            SaveHighScore();
            txtHighScore.text = currentLevelHighScore.ToString();
            txtNewHighScore.SetActive(true);
            HighScore.SetActive(false);

            //currency additions
            AdsManager.instance.isHighScore = true;
            reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER;
            BunnyBank.AddToVirtualCurrency(reward);

            GAManager.instance.ResourceEvent
                (GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER,
                                                "MiniGameReward", "Coin");
        }
        else
        {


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
        StartCoroutine(PlayCoinAnimation());
    }

    IEnumerator PlayCoinAnimation()
    {

        yield return new WaitForSeconds(1f);
        for (int i = 0; i < reward; i++)
        {
            yield return new WaitForSeconds(0.2f);
            EachCoinAnimation();
            txtCoinsCurrency.text = (i + 1).ToString();
        }
    }
    void EachCoinAnimation()
    {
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
        // With no saved score the best is 0, so the first game's round is saved as a new best.
        currentLevelHighScore = ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], 0);
    }

    void SaveHighScore()
    {
        ObscuredPrefs.SetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], gameRound);

        UploadHighScore();
    }

    void UploadHighScore()
    {
    }

    IEnumerator NextRound()
    {
        niceTxt.SetActive(true);
        // With timeBetweenRounds 3, the Nice text swaps to Ready at 1.5 s and the next sequence
        // starts at 3 s.
        Invoke("SetReady", timeBetweenRounds / 2);
        yield return new WaitForSeconds(timeBetweenRounds);
        ReadyTxt.SetActive(false);

        gameRound++;
        gameRoundTxt.text = gameRound.ToString();
        gameWinRoundTxt.text = gameRound.ToString();

        RunAll();
    }

    void SetReady()
    {
        niceTxt.SetActive(false);
        ReadyTxt.SetActive(true);
    }
    void RunAll()
    {
        // The player always repeats the sequence from its first horn.
        currentHornNumber = 0;

        GetRandomNumber();
        AddValueToChainContainor();
        PlayHornChain();
    }

    void GetRandomNumber()
    {
        // Integer Random.Range excludes the upper bound, giving 1 to myHorns.Length - 1, so 0
        // stays free as the empty and end-of-sequence marker.
        nextHornValue = Random.Range(1, myHorns.Length);
    }
    void AddValueToChainContainor()
    {
        // The container needs a zero slot after the last one filled, or CompareResults cannot
        // detect the end of the sequence.
        myHornChainContainer.hornChainContainer[currentChainContainer] = nextHornValue;
        currentChainContainer++;
    }
    void PlayHornChain()
    {
        StartCoroutine(PlayHorns());
    }
    IEnumerator PlayHorns()
    {
        listenTxt.SetActive(true);
        // Zero entries are skipped, so only the horns added so far play, each followed by a pause
        // of timeBetweenHornPlays.
        for (int i = 0; i < myHornChainContainer.hornChainContainer.Length; i++)
        {
            if (myHornChainContainer.hornChainContainer[i] > 0)
            {
                myHorns[myHornChainContainer.hornChainContainer[i]].PlayHorn();

                yield return new WaitForSeconds(timeBetweenHornPlays);
            }
        }
        // Input opens only after the whole sequence has played.
        isRoundOn = true;
        listenTxt.SetActive(false);
        playTxt.SetActive(true);
    }

    public void CompareResults(int HornValue)
    {
        // Any value other than the expected one ends the game. The index is not advanced, so the
        // end check below stays false.
        if (HornValue > myHornChainContainer.hornChainContainer[currentHornNumber] || HornValue < myHornChainContainer.hornChainContainer[currentHornNumber])
        {
            CheckWinOrLose();
        }
        else if (HornValue == myHornChainContainer.hornChainContainer[currentHornNumber])
        {
            currentHornNumber++;
        }

        // Reaching a zero slot means the whole sequence was matched, so input closes and the next
        // round begins.
        if (myHornChainContainer.hornChainContainer[currentHornNumber] == 0)
        {

            playTxt.SetActive(false);
            isRoundOn = false;
            StartCoroutine(NextRound());
        }
    }
}

/*
 * Drives a feeding game. A random food thought appears and the player picks a food button. A match
 * scores, while a wrong pick or an expired clock costs one bunny. FoodDontShow starts each round,
 * WinBunny and LoseBunny end it and start the next, and Update drains Clock only during an active
 * round. Once scoreForDifficulty reaches upperDifficultyNeededScore, the next round shortens
 * clockTime and reshuffles the buttons. With no bunnies left, ShowWinScreen saves any new best
 * score, pays coins and animates the coin count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;



public class GameManager_KBH : MonoBehaviour
{
	public string miniGameName;

    public GameObject[] foodThoughts;
    public GameObject[] uiBunnyHappy;
    public GameObject[] uiBunnySad;
    public GameObject bunnyNormalFace;
    public GameObject bunnyHappyFace;
    public GameObject bunnySadFace;

    public GridLayoutGroup foodButtonsContainer;
    public Text txtFaster;
    public Text txtShuffle;

    public int shuffleCount;

    public int firstRandom;
    public int secondRandom;
    public int randomCount;

    public int numberOfBunniesLeft;
    public Image clockDial;

    public int randomFoodNumber;
    /// <summary>
    /// Seconds left in the current round. Start, WinBunny and LoseBunny refill it from clockTime.
    /// </summary>
    public float Clock = 2f;
    public float clockTime;
    public int myScore;
    public float timeBetweenThoughts;
    public int upperDifficultyNeededScore;
    public int scoreForDifficulty;

    /// <summary>
    /// Static, so it is shared by all instances and kept across scene loads. FoodDontShow only asks
    /// for food indices listed here.
    /// </summary>
    public static List<int> possibles = new List<int>();

    public GameObject WinScreen;
    public bool isGameActive;
    public bool isRoundActive;

    public int requiredScore = 10;
    public Text Timer;

    public Text scorePoints;
    public Text scorePointsWinScreen;

    public AudioClip[] bunnyHappy;
    public AudioClip bunnySad;
    public AudioClip voiceFaster;
    public AudioClip voiceShuffle;

    public bool isNewHighScore = false;

    public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;

    public int currentLevelIndex;
    public float currentLevelHighScore;

    public GameObject txtNewHighScore;
    public bool isCloneLevel;

    public GameObject HighScore;
    public Text txtHighScore;
    public Text txtCoinsCurrency;

    private GameObject Coin;
    private int reward;

    /// <summary>
    /// Without isGameActive, Update neither drains the clock nor triggers LoseBunny.
    /// </summary>
    void StartGame()
    {
        isGameActive = true;

        StartCoroutine(FoodDontShow());
    }

    void Start()
    {
     
        firstRandom = -1;
        secondRandom = -1;

        myScore = 0;
        Clock = clockTime;

        isRoundActive = false;

        // A clone level keeps its best score under the fixed index 58 instead of the loaded scene
        // index.
        if (isCloneLevel)
        {
            currentLevelIndex = 58;
        }

        else
        {
            currentLevelIndex = Application.loadedLevel;
        }

        // myScore was just set to 0, so a level with no stored best score reads 0.
        LoadHighScore();

        Debug.Log("ShufflingChildren");

        // Randomises button order before the first round and leaves five buttons active.
        ShuffleChildren(foodButtonsContainer.transform);

    }

    void Update()
    {
        if (Clock > 0 && isGameActive && isRoundActive)
        {
            // The dial shows the remaining fraction. With clockTime 4 and Clock 1, fillAmount is
            // 0.25.
            float fillAmount = Clock / clockTime;
            clockDial.fillAmount = fillAmount;
            Clock -= Time.deltaTime;
        }

        // A timeout counts as a lost bunny. LoseBunny refills Clock, so this fires once per
        // expiry.
        if (Clock <= 0 && isGameActive)
        {
            LoseBunny();
        }

        scorePoints.text = myScore.ToString();
        scorePointsWinScreen.text = myScore.ToString();
    }


    void ShowWinScreen()
    {
        GiveSocialComunicatorData();

        // Clearing isGameActive stops the timeout check in Update and the round restart in
        // LoseBunny.
        isGameActive = false;

        WinScreen.SetActive(true);
        WinScreen.GetComponent<Animation>().Play("anim_WinScreenMG");
        WinScreen.SendMessage("StartFadeEffect");
        CrowdReaction crowdScript = FindObjectOfType(typeof(CrowdReaction)) as CrowdReaction;
        crowdScript.SendMessage("ShowCrowdReaction", myScore);
        LevelRecordingManager myLevelRecordingManager = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
        myLevelRecordingManager.levelScore = myScore;
        myLevelRecordingManager.SendMessage("OnLevelComplete");

        // Coin is the third child of the coin label's parent and is pulsed by the coin animation.
        Coin = txtCoinsCurrency.transform.parent.GetChild(2).gameObject;

        // Beating the best score saves it and pays the base reward times the multiplier. Otherwise
        // the base reward is paid while isNewHighScore is false.
        if (myScore > currentLevelHighScore)
        {
            currentLevelHighScore = myScore;
            SaveHighScore();

            txtHighScore.text = currentLevelHighScore.ToString();

            txtNewHighScore.SetActive(true); 
            HighScore.SetActive(false); 
            isNewHighScore = true;
            AdsManager.instance.isHighScore = true;
            reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER;
            BunnyBank.AddToVirtualCurrency(reward);
            GAManager.instance.ResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER, "MiniGameReward", "Coin");
        }

        else if (isNewHighScore == false)
        {
            reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG;
            BunnyBank.AddToVirtualCurrency(reward);

            txtHighScore.text = Mathf.Floor(currentLevelHighScore).ToString();
            HighScore.SetActive(true);
            UploadHighScore();

            GAManager.instance.ResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG, "MiniGameReward", "Coin");
        }

        SocialAchievementSystem myScript = FindObjectOfType(typeof(SocialAchievementSystem)) as SocialAchievementSystem;
        myScript.SendMessage("UnlockPlayMGAchievement");

        StartCoroutine(PlayCoinAnimation());
    }

    /// <summary>
    /// After 1 s, pulses the coin every 0.2 s and counts the label from 1 up to reward. With reward
    /// 5 the label reads 5 about 2 s after starting.
    /// </summary>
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
        // Grows the coin to 1.3 over 0.2 s, then scaleDone snaps it back to 1, giving one pulse
        // per counted coin.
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
        // The key is the prefs string at currentLevelIndex, so each level keeps its own best
        // score.
        currentLevelHighScore = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], myScore);
    }

    void SaveHighScore()
    {
        // Stores myScore; callers update currentLevelHighScore themselves.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], myScore);
        UploadHighScore();
    }

    void UploadHighScore()
    {
    }

    /// <summary>
    /// Detaches every child, then re-parents them one at a time in random order. The first five
    /// re-parented are active and the rest are disabled. With eight buttons, a random five show in
    /// random sibling order and three are hidden. With five or fewer buttons, all are active.
    /// </summary>
    void ShuffleChildren(Transform transf)
    {
        int numberOfActiveChildren = 5;

        List<Transform> children = new List<Transform>();
        // The list is filled before any re-parenting, so the loop does not change the transform it
        // enumerates.
        foreach (Transform child in transf) { children.Add(child); }
        foreach (Transform child in children) { child.SetParent(null, true); }

        int initialChildCount = children.Count;
        for (int i = 0; i < initialChildCount; i++)
        {
            // The integer Range excludes its upper bound, so the index always fits the shrinking
            // list. RemoveAt stops any child from being picked twice.
            int randomIndex = Mathf.FloorToInt(UnityEngine.Random.Range(0, children.Count));
            children[randomIndex].SetParent(transf);

            if (i < numberOfActiveChildren)
            {
                Debug.Log("Active child");
                children[randomIndex].gameObject.SetActive(true);
            }

            else if (i >= numberOfActiveChildren)
            {
                Debug.Log("Disable child");
                children[randomIndex].gameObject.SetActive(false);
            }
            children.RemoveAt(randomIndex);
        }
    }

    /// <summary>
    /// Code before the first yield runs inside the caller. Marking the round inactive freezes Clock
    /// until a new thought shows.
    /// </summary>
    IEnumerator FoodDontShow()
    {
        for(int i = 0; i < foodThoughts.Length; i++)
        {
            foodThoughts[i].SetActive(false);
        }

        isRoundActive = false;

        if (scoreForDifficulty >= upperDifficultyNeededScore)
        {
            int choice = AdvancedRandom.Range(0, 2);

            txtFaster.gameObject.SetActive(true);
            txtFaster.GetComponent<Animation>().Play("Anim_FasterScaleUpDown_01");
            // Dividing by 1.25 turns 5 s into 4 s, then 3.2 s. WinBunny has already refilled Clock
            // with the old value, so the shorter time applies from the next refill.
            clockTime = clockTime / 1.25f;
            GetComponent<AudioSource>().clip = voiceFaster;
            GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(2f);
            txtFaster.gameObject.SetActive(false);

            ShuffleChildren(foodButtonsContainer.transform);
           
                        // Resetting the counter means another upperDifficultyNeededScore wins are
                        // needed before the next speed-up.
                        scoreForDifficulty = 0;
                        
        
        }

      
        yield return new WaitForSeconds(timeBetweenThoughts);

        // Redraws until the index is in possibles. The round becomes active only once that thought
        // is showing.
        do
        {
            randomFoodNumber = AdvancedRandom.Range(0, foodThoughts.Length);
        } while
            (!possibles.Contains(randomFoodNumber)); foodThoughts[randomFoodNumber].SetActive(true);

        isRoundActive = true;
    }

    /// <summary>
    /// Picks are ignored once Clock has run out. The two tests are complementary, so exactly one of
    /// WinBunny or LoseBunny runs. FoodDontShow yields before drawing a new number, so
    /// randomFoodNumber is unchanged when the second test runs.
    /// </summary>
    public void CheckGivenFood(int foodNumber)
    {
        if (Clock > 0)
        {
            if (foodNumber == randomFoodNumber)
            {
                WinBunny();
            }

            if (foodNumber > randomFoodNumber || foodNumber < randomFoodNumber)
            {
                LoseBunny();
            }
        }
    }

    void setNormalFace()
    {
        bunnyNormalFace.SetActive(true);
        bunnySadFace.SetActive(false);
        bunnyHappyFace.SetActive(false);
    }

    /// <summary>
    /// Adds a point and a difficulty step, then shows the happy face for 2 s with a random happy
    /// clip. It then refills Clock and starts the next round.
    /// </summary>
    void WinBunny()
    {
        myScore += 1;
        scoreForDifficulty++;
        bunnyNormalFace.SetActive(false);
        bunnySadFace.SetActive(false);
        bunnyHappyFace.SetActive(true);
        Invoke("setNormalFace", 2.0f);

        int choice = AdvancedRandom.Range(0, bunnyHappy.Length);
        GetComponent<AudioSource>().clip = bunnyHappy[choice];
        GetComponent<AudioSource>().Play();

        Clock = clockTime;
        StartCoroutine(FoodDontShow());
    }

    void LoseBunny()
    {
        // Reaching zero shows the win screen, and no new round starts after it.
        numberOfBunniesLeft -= 1;
        bunnyNormalFace.SetActive(false);
        bunnyHappyFace.SetActive(false);
        bunnySadFace.SetActive(true);
        Invoke("setNormalFace", 2.0f);

        // Even after ShowWinScreen, the face, icons, clock refill and sad clip below still run.
        // Only the round restart depends on isGameActive.
        if (numberOfBunniesLeft <= 0)
        {
            ShowWinScreen();
        }


        UpdateUIKeys();
        Clock = clockTime;
        GetComponent<AudioSource>().clip = bunnySad;
        GetComponent<AudioSource>().Play();
        if (isGameActive)
        {
            StartCoroutine(FoodDontShow());
        }
    }

    /// <summary>
    /// Hides one icon per lost bunny. With 2 left it hides [0], with 1 left [1], and with 0 left
    /// [2]. Other counts change nothing.
    /// </summary>
    void UpdateUIKeys()
    {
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
}

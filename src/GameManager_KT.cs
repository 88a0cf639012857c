/*
 * Manages the target minigame's menus and end of game. Start loads the level's best score and
 * calls Restart. Restart resets the timer label, score, target angle, lives and panels and shows
 * the play button. From the second call on, it also shows game-over text with stats. OnClickPlay
 * reveals the visuals and game panel. GameOver, which FruitGameMechanics.Restart calls, stops the
 * target and reads the score from its label. It then hides the visuals after 0.5 s and shows the
 * win screen, which saves a new best score, pays coins and animates the count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManager_KT : MonoBehaviour {
    

    // UI for Timer
    public string miniGameName;

    public Text timer;
    public GameObject gamePanel;
    public Text scoreNumber;

    // UI for Game Over
    public Text gameOverText;
    public Button playButton;
    public GameObject targetObject;
    public GameObject sceneVisuals;

    // Lives
    public Image[] lives;
    public Text stats;

    // Scrpt References
    public TargetTimeRunner targetTimerScript;

    public int myScore;
    public GameObject WinScreen;
    /// <summary>
    /// Marks the first Restart, made from Start, which skips the game-over text and stats.
    /// </summary>
    bool first = true;
    public Text scoreForWinScreen;
    public GameObject txtNewHighScore;
    public GameObject HighScore;
    public Text txtHighScore;
    public Text txtCoinsCurrency;

    public bool isNewHighScore = false;
    public float currentLevelHighScore;

    public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;

    public int currentLevelIndex;

    private GameObject Coin;
    private int reward;

    void Start()
    {
        currentLevelIndex = Application.loadedLevel;

        LoadHighScore();
        Restart();
    }

    public void Restart()
    {

        if(!first)
        {
            if (gameOverText.enabled == false)
            {
                gameOverText.enabled = true;
            }

            // Each time boost counts as 3 s on a 30 s base, so 4 boosts give 4*3+30 = 42 seconds.
            float totalDuration = (targetTimerScript.totalCount * 3) + 30;
            stats.text = "You Scored " + scoreNumber.text + ", within a total of " + (totalDuration).ToString() + " seconds, because you hit " + targetTimerScript.totalCount.ToString() + " time boosts.";  
        }
        // Reset time to 30
        targetTimerScript.Reset(); 
        timer.text = "30.00";
        // Fade out GamePlay                     
        gamePanel.SetActive(false);
        
        // Score
        scoreNumber.text = "0";
        scoreNumber.enabled = false;

        // Turns the target back to its starting angle for the next round.
        targetObject.transform.localRotation = Quaternion.identity;
        sceneVisuals.SetActive(false);

        // Play Button Appear
        playButton.gameObject.SetActive(true);

        // Reset Lives
        for (int i = 0; i < lives.Length; i++)
        {
            if (lives[i].enabled == false)
            {
                lives[i].enabled = true; 
            }
        }

        first = false;
    }

    public void OnClickPlay()
    {
        // Start Game
        sceneVisuals.SetActive(true);

        gamePanel.SetActive(true);
        scoreNumber.enabled = true;

        playButton.gameObject.SetActive(false);

        if(gameOverText.enabled)
        {
            gameOverText.enabled = false;
        }
    }

    void HideGamePanel()
    {
        sceneVisuals.SetActive(false);
    }

    /// <summary>
    /// The score lives only in the label, so it is parsed into myScore before ShowWinScreen uses
    /// it. sceneVisuals stays on for 0.5 s before HideGamePanel turns it off.
    /// </summary>
    public void GameOver()
    {
        targetObject.GetComponent<RotateTarget>().Stop();
        myScore = int.Parse(scoreNumber.text);

        Invoke("HideGamePanel", 0.5f);
        ShowWinScreen();
    }

    void LoadHighScore()
    {
        // Start runs this before any round, so myScore, the default, is 0 when no best score is
        // stored.
        currentLevelHighScore = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], myScore);
    }

    void SaveHighScore()
    {
        // Stores myScore; ShowWinScreen updates currentLevelHighScore itself.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], myScore);
        UploadHighScore();
    }

    void UploadHighScore()
    {


    }

    void GiveSocialComunicatorData()
    {
    }

    void ShowWinScreen()
    {

        GiveSocialComunicatorData();
        WinScreen.SetActive(true);
        WinScreen.GetComponent<Animation>().Play("anim_WinScreenMG");
        WinScreen.SendMessage("StartFadeEffect");
        CrowdReaction crowdScript = FindObjectOfType(typeof(CrowdReaction)) as CrowdReaction;
        crowdScript.SendMessage("ShowCrowdReaction", myScore);
        LevelRecordingManager myLevelRecordingManager = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
        myLevelRecordingManager.levelScore = myScore;
        myLevelRecordingManager.SendMessage("OnLevelComplete");
      

        scoreForWinScreen.text = scoreNumber.text;


        Coin = txtCoinsCurrency.transform.parent.GetChild(2).gameObject;

        // Clearing reward makes PlayCoinAnimation count nothing when neither branch below pays.
        reward = 0;
        // A new best score pays the base reward times the multiplier. Otherwise the base reward is
        // paid only while this instance has not set a new best.
        if (myScore > currentLevelHighScore)
        {
            currentLevelHighScore = myScore;
            SaveHighScore();

            
            txtNewHighScore.SetActive(true);
            HighScore.SetActive(false);
            isNewHighScore = true;
            txtHighScore.text = currentLevelHighScore.ToString();
            reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER;
            BunnyBank.AddToVirtualCurrency(reward);
            GAManager.instance.ResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER, "MiniGameReward", "Coin");
        }

        else if (isNewHighScore == false)
        {
            reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG;
            BunnyBank.AddToVirtualCurrency(reward);
            GAManager.instance.ResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG, "MiniGameReward", "Coin");
            txtHighScore.text = Mathf.Floor(currentLevelHighScore).ToString();
            HighScore.SetActive(true);
            UploadHighScore();
        }

        StartCoroutine(PlayCoinAnimation());

    }

    /// <summary>
    /// After 1 s, pulses the coin every 0.2 s while the label counts from 1 to reward.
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
        // One 0.2 s grow to 1.3 per coin, undone by scaleDone.
        LeanTween.scale(Coin, new Vector3(1.3f, 1.3f, 1.3f), 0.2f).setOnComplete(scaleDone);
    }

    void scaleDone()
    {
        Coin.transform.localScale = new Vector3(1, 1, 1);
    }
}

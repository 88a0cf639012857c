/*
 * Shows the player's overall scores on a menu screen. Each level's stored score is read from
 * ObscuredPrefs through the key list in LevelPlayerPrefsStrings, then averaged per world for four
 * consecutive index ranges and across all of them. Start calls CheckAllScore, which fills the
 * score fields first and then writes happy meters, text and the global saved and lost tolls that
 * GameState stores. The global bar is animated by a coroutine. Optional UI references are
 * null-checked; the circus meter, its text and the global texts are not.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelsMenuScores : MonoBehaviour
{

    public float circusOverAllScore;
    public float cityOverAllScore;
    public float forestOverAllScore;
    public float happyFarmOverAllScore;
    public float globalGameScore;
    public int globalBunnyLostToll;
    public int globalBunnySavedToll;
    public Text txtCircusOverAllScore;
    public Text txtCityOverAllScore;
    public Text txtForestOverAllScore;
    public Text txtHappyFarmOverAllScore;

    /// <summary>
    /// Rate at which the global bar animates: the lerp factor grows by this much per second, so 2
    /// fills the bar in about half a second.
    /// </summary>
    public float timeToFillGlobalBar;
    public Text txtGlobalGameScore;
    public Image myGlobalGameScoreBar;
    public Text txtGlobalBunnyLostToll;
    public Text txtGlobalBunnySavedToll;
    public Text[] bunniesKilled;
    public Text[] bunnieSaved;
    /// <summary>
    /// When set, CheckAllScore also copies both global tolls into every entry of bunniesKilled and
    /// bunnieSaved.
    /// </summary>
    public bool isTransitionLevel;
    public Text txtTotalBunnyBankCount;
    public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;
    public Image circusHappyMeter;
    public Text circusHappyMeterText;
    public Image cityHappyMeter;
    public Image forestHappyMeter;
    public Image happyFarmHappyMeter;
    // Use this for initialization
    void Start()
    {
        CheckAllScore();
    }
    /// <summary>
    /// The Get calls must run first because every value displayed below reads the fields they set.
    /// It is public, so it can be called again to refresh the screen.
    /// </summary>
    public void CheckAllScore()
    {
        GetCircusScores();
        GetCityScores();
        GetForestScores();
        GetHappyFarmScores();
        GetGlobalGameScores();

        //Circus Happy Meter
        circusHappyMeter.fillAmount = Mathf.Floor(circusOverAllScore) / 100;
        // Scores are floored before display and before dividing by 100, so 73.6 shows "73" and
        // fills the meter to 0.73.
        circusHappyMeterText.text = Mathf.Floor(circusOverAllScore).ToString();
        if (cityHappyMeter != null) cityHappyMeter.fillAmount = Mathf.Floor(cityOverAllScore) / 100;
        if (forestHappyMeter != null) forestHappyMeter.fillAmount = Mathf.Floor(forestOverAllScore) / 100;
        if (happyFarmHappyMeter != null) happyFarmHappyMeter.fillAmount = Mathf.Floor(happyFarmOverAllScore) / 100;


        globalBunnyLostToll = ObscuredPrefs.GetInt("BUNNYLOSTTOLL", 0);
        globalBunnySavedToll = ObscuredPrefs.GetInt("BUNNYSAVEDTOLL", 0);
        txtGlobalGameScore.text = Mathf.Floor(globalGameScore).ToString();
        if (myGlobalGameScoreBar != null)
        {
            StartCoroutine(FillGlobalGameScoreBar());
        }
        txtGlobalBunnyLostToll.text = globalBunnyLostToll.ToString();
        txtGlobalBunnySavedToll.text = globalBunnySavedToll.ToString();

        if (isTransitionLevel)
        {
            setKilledAndSavedStats();
        }
        if (txtTotalBunnyBankCount != null)
        {
            txtTotalBunnyBankCount.text = BunnyBank.GetBunnyCount().ToString();
        }
        // When AdsManager.isAdUnlock is 1, the bank count shown is replaced with an infinity sign.
        if(AdsManager.isAdUnlock == 1 && txtTotalBunnyBankCount != null)
        {
            txtTotalBunnyBankCount.text = "∞";
        }
	}


    /// <summary>
    /// Uses the length of bunniesKilled for both arrays, so bunnieSaved must have at least as many
    /// entries.
    /// </summary>
    void setKilledAndSavedStats()
    {
        for (int i = 0; i < bunniesKilled.Length; i++)
        {
            bunniesKilled[i].text = globalBunnyLostToll.ToString();
            bunnieSaved[i].text = globalBunnySavedToll.ToString();
        }

    }


    /// <summary>
    /// Starts from empty after half a second. Mathf.Lerp clamps its factor at 1, so the loop stops
    /// once the bar reaches the floored score over 100. A target of 0 skips the loop. A
    /// timeToFillGlobalBar of 0 never moves the bar, so the loop never ends.
    /// </summary>
    IEnumerator FillGlobalGameScoreBar()
    {
        float animationTime = 0;
        myGlobalGameScoreBar.fillAmount = 0;
        yield return new WaitForSeconds(0.5f);
        while (myGlobalGameScoreBar.fillAmount < Mathf.Floor(globalGameScore) / 100)
        {
            animationTime = animationTime + Time.deltaTime * timeToFillGlobalBar;
            myGlobalGameScoreBar.fillAmount = Mathf.Lerp(0, Mathf.Floor(globalGameScore) / 100, animationTime);
            yield return null;
        }
    }

    /// <summary>
    /// Uses the same index ranges and averaging as the GameState score methods: world 0 covers
    /// indices 1 through its size.
    /// </summary>
    void GetCircusScores()
    {
        int amountOfLevels = WorldLevelManager.WhatsWorldLevelSize(0);
        circusOverAllScore = 0;
        for (int i = 1; i <= amountOfLevels; i++)
        {
            circusOverAllScore = circusOverAllScore + ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[i]);
        }
        circusOverAllScore = circusOverAllScore * 100 / (amountOfLevels * 100);
    }

    void GetCityScores()
    {
        int firstLevel = 0;
        firstLevel = WorldLevelManager.WhatsWorldLevelSize(0) + 1;
        int amountOfLevels = 0;
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(0);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(1);

        cityOverAllScore = 0;
        for (int i = firstLevel; i <= amountOfLevels; i++)
        {
            cityOverAllScore = cityOverAllScore + ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[i]);
        }
        // Logs one less than the city world's size; for sizes 10 and 12 it prints 11.
        Debug.Log(amountOfLevels - firstLevel);
        cityOverAllScore = cityOverAllScore * 100 / (WorldLevelManager.WhatsWorldLevelSize(1) * 100);
    }

    /// <summary>
    /// For world sizes 10, 12 and 8 this sums indices 23 through 30 and divides by 8.
    /// </summary>
    void GetForestScores()
    {
        int firstLevel = 0;
        firstLevel += WorldLevelManager.WhatsWorldLevelSize(0);
        firstLevel += WorldLevelManager.WhatsWorldLevelSize(1) + 1;
        int amountOfLevels = 0;
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(0);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(1);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(2);
        forestOverAllScore = 0;
        for (int i = firstLevel; i <= amountOfLevels; i++)
        {
            forestOverAllScore = forestOverAllScore + ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[i]);
        }
        forestOverAllScore = forestOverAllScore * 100 / (WorldLevelManager.WhatsWorldLevelSize(2) * 100);
    }

    void GetHappyFarmScores()
    {
        int firstLevel = 0;
        firstLevel += WorldLevelManager.WhatsWorldLevelSize(0);
        firstLevel += WorldLevelManager.WhatsWorldLevelSize(1);
        firstLevel += WorldLevelManager.WhatsWorldLevelSize(2) + 1;
        int amountOfLevels = 0;
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(0);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(1);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(2);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(3);
        happyFarmOverAllScore = 0;
        for (int i = firstLevel; i <= amountOfLevels; i++)
        {
            happyFarmOverAllScore = happyFarmOverAllScore + ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[i]);
        }
        happyFarmOverAllScore = happyFarmOverAllScore * 100 / (WorldLevelManager.WhatsWorldLevelSize(3) * 100);
    }

    /// <summary>
    /// Averages over every level rather than averaging the four world scores, so larger worlds
    /// weigh more. Sizes 10 and 30 averaging 80 and 40 give (800 + 1200) / 40 = 50, not 60.
    /// </summary>
    void GetGlobalGameScores()
    {

        int amountOfLevels = 0;
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(0);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(1);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(2);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(3);
        globalGameScore = 0;
        for (int i = 1; i <= amountOfLevels; i++)
        {
            globalGameScore = globalGameScore + ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[i]);
        }
        globalGameScore = globalGameScore * 100 / (amountOfLevels * 100);
    }
}

/*
 * Runs the opening sequence in one of two modes, chosen by isStartMenu. In the logo scene it waits
 * for the logo clip's length and then asks IntroStartSceneSwitch to change scenes. On the start
 * menu, a first run stores the device language, marks the game as played, plays the story camera
 * and keeps the logo and start buttons hidden until the intro clip ends. Later runs show the idle
 * camera and the tap button, then try a social login one second later. TriggerIntroEnd starts
 * ContinueIntro once, which animates the logo away and tells GameHatIntro whether the story is
 * due.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;


public class GameIntro : MonoBehaviour
{
    public UIManager myUIManager;

    /// <summary>
    /// This mirrors FIRSTTIMEPLAYING in ObscuredPrefs. A value of 0, which is also the default when
    /// the key is missing, means a first run, and 1 means the start menu has been seen before.
    /// </summary>
    public int isFirstTimePlaying;
    public float timeToShowTap;

    public AnimationClip myGameIntro;
    public AnimationClip myLogoIntro;

    public GameObject MainMenuTrailIntro;
    public GameObject MainMenuIntro;
    public GameObject txtTapToStart;
    public GameObject gameLogo;

    public bool isStartMenu;

    public GameObject myCamera;

    public GameObject myCaemraSpeedUpButton;

    public GameObject tapToStartButton;

    public GameObject myRainbows;

    public bool isFinishedLogIn;

    public GameIntro yGameIntro;

    public GameObject myCryingBunny;
    public GameObject loadingPanel;

    public GameHatIntro myGameHatIntro;

    /// <summary>
    /// Latches on the first TriggerIntroEnd so that later calls cannot start ContinueIntro again.
    /// </summary>
    public bool isClickedAlready;

    public GameObject introScene;
    public GameObject startMenuScene;

    public GameObject StartButtonParent;

    void Start()
    {
        if (!isStartMenu)
        {
            LoadFirstTimePlaying();
            if (isFirstTimePlaying == 0) { CheckDeviceLanguage(); }

            MainMenuTrailIntro = GameObject.Find("HHTrailRenderer");
            MainMenuIntro = GameObject.Find("Panel_HH_Intro");

            StartCoroutine(WaitForLogoShow());
        }
        else if (isStartMenu)
        {
            LoadFirstTimePlaying();

            myUIManager = FindObjectOfType(typeof(UIManager)) as UIManager;

            if (isFirstTimePlaying == 0)
            {
                CheckDeviceLanguage();

                SaveFirstTimePlaying();

                GetComponent<BoxCollider2D>().enabled = false;

                myCamera.GetComponent<Animation>().Play("anim_Cam_Story");

                StartCoroutine(WaitForIntro());

                isFirstTimePlaying = 1;
            }
            else if (isFirstTimePlaying == 1)
            {
                myCamera.GetComponent<Animation>().Play("anim_Cam_StoryMenuIdle");
                myCaemraSpeedUpButton.SetActive(false);
                tapToStartButton.SetActive(true);

                StartCoroutine(WaitForSec(1, "SocialLogIn"));
            }
        }
    }

    /// <summary>
    /// Only these four system languages are stored; for any other language, GameLanguage keeps
    /// whatever it held before. Application.systemLanguage.ToString gives the enum name, such as
    /// English.
    /// </summary>
    void CheckDeviceLanguage()
    {

        string lang = Application.systemLanguage.ToString();
        print(lang);

        if (lang == "English")
        {
            ObscuredPrefs.SetString("GameLanguage", "English");
        }

        if (lang == "Arabic")
        {
            ObscuredPrefs.SetString("GameLanguage", "Arabic");
        }

        if (lang == "German")
        {
            ObscuredPrefs.SetString("GameLanguage", "German");
        }

        if (lang == "Portuguese")
        {
            ObscuredPrefs.SetString("GameLanguage", "Portuguese");
        }


    }

    public void TriggerIntroEnd()
    {
        if (!isClickedAlready)
        {
            StartCoroutine(ContinueIntro());
            isClickedAlready = true;
        }
    }

    void FinishedLoggingIn()
    {
        loadingPanel.SetActive(false);
        isFinishedLogIn = true;
    }

    void SocialLogIn()
    {
        ConnectivityChecker chkInternet = FindObjectOfType(typeof(ConnectivityChecker)) as ConnectivityChecker;
        SocialLeaderboardSystem lbScript = FindObjectOfType(typeof(SocialLeaderboardSystem)) as SocialLeaderboardSystem;
        // Login is tried only when a ConnectivityChecker exists and reports internet and the
        // leaderboard is not logged in; otherwise the panel is cleared at once. lbScript is used
        // without a check, so a SocialLeaderboardSystem must be present whenever the checker
        // reports internet.
        if (chkInternet && chkInternet.isInternetAvailable && !lbScript.isLoggedIn)
        {
            loadingPanel.SetActive(true);
            SocialAchievementSystem lbSocial = FindObjectOfType(typeof(SocialAchievementSystem)) as SocialAchievementSystem;
            lbSocial.StartMenuLgin(yGameIntro);
        }
        else
        {
            FinishedLoggingIn();
        }
    }

    /// <summary>
    /// Jumps straight to the state that WaitForIntro reaches when the intro clip ends.
    /// </summary>
    public void SpeedUp()
    {
        gameLogo.SetActive(true);

        StartButtonParent.SetActive(true);
    }

    IEnumerator WaitForIntro()
    {
        gameLogo.SetActive(false);


       StartButtonParent.SetActive(false);

        txtTapToStart.GetComponent<Animation>().Play("anim_TapToStart");

        yield return new WaitForSeconds(myGameIntro.length);


          gameLogo.SetActive(true);

        StartButtonParent.SetActive(true);

        yield return null;
    }

    IEnumerator ContinueIntro()
    {
        txtTapToStart.GetComponent<Animation>().Play("anim_TapToStartReverse");

        // The 0.75 second wait lets the tap text's reverse animation play before the logo starts
        // to move.
        yield return new WaitForSeconds(0.75f);


        gameLogo.GetComponent<Animation>().Play("anim_Start_GameLogoGoesUp");

        yield return new WaitForSeconds(0.25f);
        myRainbows.SetActive(true);
		
		// The story is due on a first run, or when the settings' "replay story" cleared FIRSTTIMESTORY.
		if(isFirstTimePlaying == 0 || ObscuredPrefs.GetInt("FIRSTTIMESTORY", 1) == 0)
       {
          myGameHatIntro.SendMessage("StartHatIntro", true);
       }
       else
       {
           myGameHatIntro.SendMessage("StartHatIntro", false);
       }

        yield return null;
    }

    IEnumerator WaitForLogoShow()
    {
        // An IntroStartSceneSwitch must exist in the scene, because SwtichScenes is called on it
        // by name.
        yield return new WaitForSeconds(myLogoIntro.length);
        IntroStartSceneSwitch isss = FindObjectOfType(typeof(IntroStartSceneSwitch)) as IntroStartSceneSwitch;
        isss.SendMessage("SwtichScenes");
    }

    void LoadFirstTimePlaying()
    {
        isFirstTimePlaying = ObscuredPrefs.GetInt("FIRSTTIMEPLAYING", 0);
    }

    void SaveFirstTimePlaying()
    {
        // Each run that reaches this point also gets a new user ID through GameState.
        ObscuredPrefs.SetInt("FIRSTTIMEPLAYING", 1);
        GameState.GenerateNewUserID();
    }
   
    /// <summary>
    /// Calls a method on this object by name after the given delay; Start uses it to run
    /// SocialLogIn one second in.
    /// </summary>
    IEnumerator WaitForSec(float time, string nextFunction )
    {
        yield return new WaitForSeconds(time);
        SendMessage(nextFunction );
    }

}

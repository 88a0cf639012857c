using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// CONTROL ALL THE GAME ACTIONS
/// </summary>
public class GameManager_WB : MonoBehaviour {

	public string miniGameName;

    public float gameStartSpeed;
    public int neededHops;
    public int numberOfHops;

    public GameObject winScreen;
    public RingManster_WB myRingMaster;
    public Bunny_WB myBunny;
    public MeterPointer_WB myMeterPointer;


    public Text numberOfHopsTxt;
    public Text numberOfHopsWinTxt;


    public bool isGameActive;
    public float newTimeScale;

	//Variables to carry the information of this level high score.
	public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;
	public int currentLevelIndex;
	public float currentLevelHighScore;

	public GameObject txtNewHighScore;
	public bool isFirstTap = false;

	public GameObject HighScore; //Text of High Score
	public Text txtHighScore;
	public Text txtCoinsCurrency;

	public UIManager_PauseMenu myUIManagerPauseMenu;

	GameObject Coin;
	int reward;


	/// <summary>
	/// Game handler/controller/singleton, scoring and everything.
	/// </summary>
	void Start () 
    {
		myUIManagerPauseMenu = FindObjectOfType(typeof(UIManager_PauseMenu)) as UIManager_PauseMenu;
        myRingMaster = FindObjectOfType(typeof(RingManster_WB)) as RingManster_WB;
        myBunny = FindObjectOfType(typeof(Bunny_WB)) as Bunny_WB;
        myMeterPointer = FindObjectOfType(typeof(MeterPointer_WB)) as MeterPointer_WB;

		currentLevelIndex = Application.loadedLevel; //Finds the current level in the game

		LoadHighScore ();

		}

    /// <summary>
    /// Starts the game.
    /// </summary>
    void StartGame()
    {
        isGameActive = true;
        ApplyGameSpeed();

    }

    /// <summary>
    /// Applies the game speed.
    /// </summary>
    public void ApplyGameSpeed()
    {
        // Time.timeScale also speeds up WaitForSeconds and animations across the whole scene.
        Time.timeScale = gameStartSpeed;
    }

    /// <summary>
    /// Checks if the ring master won or lose
    /// </summary>
    public void CheckWinOrLose()         
	{
        //Stop the moving position ring master
		myMeterPointer.GetComponent<Animation> ().Stop ("anim_PointerLeftRight_01");
		// Restored before the win screen, so the coin count-up runs at normal speed.
		Time.timeScale = 1;         //set gamespeed to default
        WinScreen();
    }

    /// <summary>
    /// Wins the screen.
    /// </summary>
    void WinScreen()
    {
		GiveSocialComunicatorData ();
        isGameActive = false;
        winScreen.SetActive(true);
        winScreen.GetComponent<Animation>().Play("anim_WinScreenMG");
        winScreen.SendMessage("StartFadeEffect");

        CrowdReaction myCrowdReaction = FindObjectOfType(typeof(CrowdReaction)) as CrowdReaction;
        myCrowdReaction.SendMessage("ShowCrowdReaction", numberOfHops);

        LevelRecordingManager myLevelRecordingManager = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
        myLevelRecordingManager.levelScore = numberOfHops;
        myLevelRecordingManager.SendMessage("OnLevelComplete");


		// This assumes the coin icon is the third child of the currency text's parent.
		Coin = txtCoinsCurrency.transform.parent.GetChild (2).gameObject;
		if (numberOfHops > currentLevelHighScore) {
			currentLevelHighScore = numberOfHops;
			SaveHighScore ();

			txtHighScore.text = currentLevelHighScore.ToString ();
			txtNewHighScore.SetActive (true);
			HighScore.SetActive (false);
            AdsManager.instance.isHighScore = true;
			reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER;
			BunnyBank.AddToVirtualCurrency (reward);
			GAManager.instance.ResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG*BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER, "MiniGameReward", "Coin");
		} else {
			reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG;
			BunnyBank.AddToVirtualCurrency (reward);
			GAManager.instance.ResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG, "MiniGameReward", "Coin");
			txtHighScore.text = Mathf.Floor(currentLevelHighScore).ToString ();
			HighScore.SetActive (true);
			UploadHighScore();
		}

		MusicManager myMusicManager = FindObjectOfType(typeof(MusicManager)) as MusicManager;
		// Undoes the pitch increase from CheckMeter.
		myMusicManager.GetComponent<AudioSource> ().pitch = 1;

		StartCoroutine (PlayCoinAnimation ());

    }

	IEnumerator PlayCoinAnimation()
	{
		yield return new WaitForSeconds (1);

		for(int i=0; i < reward; i++){
			yield return new WaitForSeconds (0.2f);
			EachCoinAnimation ();
			txtCoinsCurrency.text = (i+1).ToString ();
		}
	}

	void EachCoinAnimation()
	{
		LeanTween.scale( Coin, new Vector3(1.3f, 1.3f, 1.3f), 0.2f ).setOnComplete (scaleDone);
	}

	void scaleDone()
	{
		Coin.transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// Gives the social comunicator data.
	/// </summary>
	void GiveSocialComunicatorData() {

	}

	/// <summary>
	/// Loads the high score.
	/// </summary>
	void LoadHighScore() {
		// The default is the hop count from the Inspector, read before any taps.
		currentLevelHighScore = ObscuredPrefs.GetFloat (myLevelPlayerPrefsStrings.playerPrefsLevelStrings [currentLevelIndex], numberOfHops);

	}

	/// <summary>
	/// Saves the high score.
	/// </summary>
	void SaveHighScore() {
		ObscuredPrefs.SetFloat (myLevelPlayerPrefsStrings.playerPrefsLevelStrings [currentLevelIndex], numberOfHops);
		UploadHighScore ();
	}

	/// <summary>
	/// Uploads the high score.
	/// </summary>
	void UploadHighScore()
	{
	}


	void OnMouseDown()
	{
		if (isGameActive == true) 
		{
			if (Input.GetMouseButtonDown (0) && !myUIManagerPauseMenu.isGamePaused) 
			{
				// The first tap is accepted only at the start speed or at normal speed. It also
				// checks the meter.
				if(isFirstTap == false && Time.timeScale == gameStartSpeed || isFirstTap == false && Time.timeScale == 1)
				{
					isFirstTap = true;
				}

				if (isFirstTap == true) 
				{
					CheckMeter ();
				}
				
			}
		}
	}

	void CheckMeter()
	{
		if(myMeterPointer.isDangerous == false)  //checks id the bar is not on the red part
		{
			numberOfHops += 1;   //add to the number of hops
			numberOfHopsTxt.text = "" + numberOfHops;           //show the number of hops
			numberOfHopsWinTxt.text = "" + numberOfHops;

			// Compounds by 5% per hop, so 1 becomes 1.05, then 1.1025. A start value of 0 never
			// grows.
			newTimeScale = newTimeScale * 1.05f; //increases the time scale

			MusicManager myMusicManager = FindObjectOfType(typeof(MusicManager)) as MusicManager;
			// Music pitch follows the speed, offset by 0.5.
			myMusicManager.GetComponent<AudioSource> ().pitch = newTimeScale + 0.5f;

			Time.timeScale = newTimeScale;	//the movements goes faster by the time scale

			myBunny.StartBunnyHop();
			myRingMaster.StartRingMasterWip();
			myMeterPointer.PlayResetAnimation();
			myMeterPointer.SendMessage("PlayPopAnim");
		}

		// Nothing above changes isDangerous, so the two branches never both run.
		if(myMeterPointer.isDangerous == true) //checks if the bar is on the red part
		{
			CheckWinOrLose ();
			myMeterPointer.PlayResetAnimation();
      
		}
	}

    
}

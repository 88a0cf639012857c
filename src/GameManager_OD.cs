/*
 * Runs the Key To The Tower mini game, where the score is the number of rounds cleared and the
 * game ends when the keys run out. StartGame sets the game active and calls NextLevel, which sends
 * the key a speed and tells the keyhole to move. A tap (OnMouseDown) sends AttemptOpen to the key,
 * and KeyHole reports the outcome back by raising currentRound and calling NextLevel, or by
 * calling WrongKey. When WrongKey takes the last key, YouWin shows the win screen, reports
 * currentRound, saves it if it beats the stored score, pays coins and starts a coroutine that
 * counts them up on screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GameAnalyticsSDK;

///////////////////////////////////////////
/* Mini Game - Key To The Tower GameManager      */
///////////////////////////////////////////
public class GameManager_OD : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it holds whichever GameManager_OD woke most recently.
	/// </summary>
	public static GameManager_OD instance;

	public string miniGameName;				//For High Score

	public GameObject[] myKeys;
	public GameObject[] myKeyHolders;
	public GameObject[] myLevels;
	public GameObject myKeyHole;
	public GameObject WinScreen;

	public AudioClip keyUnlock;
	public AudioClip keyWrong;

	public int gameLevel;
	public Text scorePoints, timerScoreWinScreen;	
	// Time Variables
	public float clock;
	public int currentRound, numberOfKeyLeft;
	public bool isGameActive = false;

	public GameObject[] uiOnKeys;
	public GameObject[] uiOffKeys;

	// High Score
	public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;	// PlayerPrefStrings Game Object which holds all 60 PlayerPref string keys. Since our games are enumarated, it matches off.
	public int currentLevelIndex;					// Returns which level we're playing, but it's off by 1 because Unity Index starts from 0
	public float currentLevelHighScore;

	public GameObject txtNewHighScore;
	public GameObject HighScore;
	public Text txtHighScore;

	public Text txtCoinsCurrency;
	private GameObject Coin;
	private int reward;

	public UIManager_PauseMenu myUIManagerPauseMenu;

	void Awake () {

		instance = this;
	}

	void Start () 
	{
		myUIManagerPauseMenu = FindObjectOfType(typeof(UIManager_PauseMenu)) as UIManager_PauseMenu;
		// Stays true until StartGame or TutorialBoolOff clears it, and OnMouseDown ignores taps
		// while it is set.
		isTutorialOn = true;

		currentLevelIndex = Application.loadedLevel;	// This returns the index of the Unity scene. It starts from 1 because they have a preceding MainMenu level in 0. However, this is useless since PlayerPref strings starts from index 0, where our game is named a_FB_FT(?) and it's index 1.
		LoadHighScore();
	}

	void StartGame()
	{
		isGameActive = true;
		NextLevel();
		isTutorialOn = false;
	}

	public void YouWin()
	{
		GiveSocialComunicatorData();
		WinScreen.SetActive(true);
		isGameActive = false;
		WinScreen.GetComponent<Animation>().Play("anim_WinScreenMG");
		
		//Rain Confetti + Bunny Emoting Animation
		WinScreen.SendMessage("StartFadeEffect");
		CrowdReaction myCrowdReaction = FindObjectOfType(typeof(CrowdReaction)) as CrowdReaction;
		myCrowdReaction.SendMessage("ShowCrowdReaction", currentRound);

		LevelRecordingManager myLRM = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
		myLRM.levelScore = currentRound;
		myLRM.SendMessage("OnLevelComplete");

		// The third child of the coin text's parent; it must be found before PlayCoinAnimation
		// starts, because EachCoinAnimation and scaleDone scale it.
		Coin = txtCoinsCurrency.transform.parent.GetChild (2).gameObject;

		// A tie with the stored score takes the else branch and pays only the base reward.
		if (currentRound> currentLevelHighScore) {
			// NEW HIGH SCORE, SHOW AND SAVE IT
			currentLevelHighScore = currentRound;
			SaveHighScore();
			txtHighScore.text = currentLevelHighScore.ToString();
			txtNewHighScore.SetActive(true);
			HighScore.SetActive(false);
			
			// Set newHighscore to true to show advert
			AdsManager.instance.isHighScore = true;
			
			// A new high score pays base times multiplier, and the same product is logged as a
			// GameAnalytics coin source.
			reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG*BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER;
			BunnyBank.AddToVirtualCurrency(reward);
			GAManager.instance.ResourceEvent (GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG*BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER, "MiniGameReward", "Coin");
		}
		
		else {
			// NOT A NEW HIGH SCORE
			reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG;
			BunnyBank.AddToVirtualCurrency(reward);
			GAManager.instance.ResourceEvent (GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG, "MiniGameReward", "Coin");
			txtHighScore.text = currentLevelHighScore.ToString();
			HighScore.SetActive(true);
			UploadHighScore();
		}
		StartCoroutine (PlayCoinAnimation());
	}

	IEnumerator PlayCoinAnimation() {
		
		yield return new WaitForSeconds (1f);
		
		// The text shows i + 1, so it counts 1 to reward. For example, a reward of 5 starts after
		// 1 s, ticks every 0.2 s and shows 5 at about 2 s; a reward of 0 shows nothing.
		for (int i = 0; i < reward; i++) {
			yield return new WaitForSeconds (0.2f);
			EachCoinAnimation ();
			txtCoinsCurrency.text = (i + 1).ToString();
			
		}
		
		
	}
	
	void EachCoinAnimation() {
		
		// Grows the coin to 1.3 over 0.2 s, the same as the loop's wait, and scaleDone snaps it
		// back to 1.
		LeanTween.scale (Coin, new Vector3 (1.3f, 1.3f, 1.3f), 0.2f).setOnComplete (scaleDone);
		
	}
	
	void scaleDone(){
		
		
		Coin.transform.localScale = new Vector3 (1f, 1f, 1f);
		
	}

	void GiveSocialComunicatorData() 
	{
	}
	
	void LoadHighScore()
	{
		// The key comes from the scene index. When nothing is stored yet, the value of
		// currentRound at load time is used.
		currentLevelHighScore = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], currentRound);
	}
	
	void SaveHighScore()
	{
		// Called only after currentLevelHighScore has been set to currentRound, so the stored
		// value is the new best.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], currentRound);
		UploadHighScore();
	}
	
	void UploadHighScore()
	{
	}

	private float getSpeedForLevel(){
		// The speed starts at 1 and grows toward 11. Round 0 gives 1; round 10 gives 1 + 5 / 1.5 ≈
		// 4.33.
		float denominator = 1 + 0.05f * currentRound;
		return 1f + 0.5f * currentRound / denominator;
	}

	public void NextLevel ()
	{
		// key and keyHole are the Transform fields at the end of the class; SendMessage reaches
		// their GameObjects.
		key.SendMessage("SetSpeed", getSpeedForLevel());
		keyHole.SendMessage("GenerateKeyholePosition");

	}

	public void WrongKey ()
	{
		// When the count reaches zero it ends the game, but UpdateUIKeys and the wrong-key sound
		// still run afterwards.
		numberOfKeyLeft -= 1;
		if (numberOfKeyLeft <= 0) {
			//kickoff win stuff
			YouWin ();
	
		}
		UpdateUIKeys();
		GetComponent<AudioSource> ().clip = keyWrong;
		GetComponent<AudioSource> ().Play ();
	}

	void UpdateUIKeys ()
	{
		// Assumes three keys at the start. Having 2 left breaks icon 0, 1 left breaks icon 1 and 0
		// left breaks icon 2; any other count changes no icon.
		if (numberOfKeyLeft == 2) {
			uiOnKeys[0].SetActive (false); 
			uiOffKeys[0].SetActive (true);
			uiOffKeys[0].GetComponent<Animation> ().Play ("Anim_KeyBreak_01");
			uiOffKeys[0].GetComponent<AudioSource> ().Play ();
		}
		if (numberOfKeyLeft == 1) {
			uiOnKeys[1].SetActive (false);
			uiOffKeys[1].SetActive (true);
			uiOffKeys[1].GetComponent<Animation> ().Play ("Anim_KeyBreak_01");
			uiOffKeys[1].GetComponent<AudioSource> ().Play ();
		}
		if (numberOfKeyLeft == 0) {
			uiOnKeys[2].SetActive (false);
			uiOffKeys[2].SetActive (true);
			uiOffKeys[2].GetComponent<Animation> ().Play ("Anim_KeyBreak_01");
			uiOffKeys[2].GetComponent<AudioSource> ().Play ();
		}
	}

	void Update()
	{
		// Both labels are rewritten every frame, so they always track currentRound.
		timerScoreWinScreen.text = currentRound.ToString();
		scorePoints.text = currentRound.ToString();
	}

	void OnMouseDown()
	{
		// A tap counts only when the game is active, the tutorial is off and the pause menu is not
		// paused.
		if(isGameActive == true && isTutorialOn == false && myUIManagerPauseMenu.isGamePaused == false){
			key.SendMessage("AttemptOpen");
		}
	}

	public bool isKeyGoingIn;
	public int randomNumber;
	public bool isTutorialOn;

	public void TutorialBoolOff()
	{
		isTutorialOn = false;
	}


	public float myKeyTransform;
	public bool isCheckTransform = false;
	public Transform key, keyHole;
}

using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GameAnalyticsSDK;

///////////////////////////////////////////
/* Mini Game - Ticket Slash GameManager  */
///////////////////////////////////////////
/* This script acts mainly as an index for all derivative scripts in the Arcade MiniGame.
 * Holds various functions including win conditions and loss upon common events usually happening to the entirety of the level.
 * Also handles saving.
 */ 

public class GameManager_TS : MonoBehaviour 
{	
// Win Conditions
	public string miniGameName;
	public int needTicketSlashed;		// Basically when you need to slash to win.

// Difficulty Settings
	public int easyMaxDifficulty;		// All this is used to determine
	public int mediumMaxDifficulty;		// - ringmaster watch time
	public int hardMaxDifficulty;		// - ringmaster lookaway time

// Game State
	public int ticketsSlashed;
	public GameObject winScreen;
	public Text ticketsSlashedTxt;
	public Text ticketsSlashedWinTxt;
	public GameObject slashAwayTxt;		// Text that displays after beginning of game. Shows once.
	public GameObject stopTxt;			// Text that displays when Ringmaster catches the player.
	public bool isGameActive = false;
	
// Save/Load
	public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;	// PlayerPrefStrings Game Object which holds all 60 PlayerPref string keys. Since our games are enumarated, it matches off.
	public int currentLevelIndex;					// Returns which level we're playing, but it's off by 1 because Unity Index starts from 0
	public float currentLevelHighScore;
	
	public GameObject txtNewHighScore, HighScore;
	public Text txtHighScore;
	public Text txtCoinsCurrency;
	private GameObject Coin;
	private int reward;
	
	/// <summary>
	/// Runs once the scene loads, so currentLevelIndex is set before LoadHighScore indexes the key
	/// table with it.
	/// </summary>
	void Start () 
	{
		currentLevelIndex = Application.loadedLevel;	// This returns the index of the Unity scene. It starts from 1 because they have a preceding MainMenu level in 0. However, this is useless since PlayerPref strings starts from index 0, where our game is named a_FB_FT(?) and it's index 1.
		LoadHighScore();
	}
	
//======== MAIN FUNCTIONS ========//

	void StartGame()
	{
		isGameActive = true;
	}
	
	public void TicketSlashed()		// Called from TicketDetector_TS script to add to counter.
	{
		ticketsSlashed += 1;
		ticketsSlashedTxt.text = ticketsSlashed.ToString();
		ticketsSlashedWinTxt.text = ticketsSlashed.ToString();
	}
	
	public void CheckWinOrLose()	// This is called when a player slashes while ringmaster is looking. Basically, you lose.
	{
		WinScreen();
	}
	
	/// <summary>
	/// Ends the round for both outcomes. The reward is chosen here and its count-up animation
	/// starts last.
	/// </summary>
	void WinScreen()
	{
		GiveSocialComunicatorData();
		isGameActive = false;
		winScreen.SetActive(true);
		winScreen.GetComponent<Animation>().Play("anim_WinScreenMG");
		winScreen.SendMessage("StartFadeEffect");

		CrowdReaction myCrowdReaction = FindObjectOfType(typeof(CrowdReaction)) as CrowdReaction;
		myCrowdReaction.SendMessage("ShowCrowdReaction", ticketsSlashed);

		LevelRecordingManager myLRM = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
		myLRM.levelScore = ticketsSlashed;
		myLRM.SendMessage("OnLevelComplete");

		// The coin icon is taken to be the third child under the currency text's parent.
		// Reordering that hierarchy breaks the animation.
		Coin = txtCoinsCurrency.transform.parent.GetChild (2).gameObject;

		// A tie with the stored best counts as not new. It gets only the base reward and is not
		// saved.
		if (ticketsSlashed > currentLevelHighScore) {
			// NEW HIGH SCORE, SHOW AND SAVE IT
			currentLevelHighScore = ticketsSlashed;
			SaveHighScore();
			txtHighScore.text = currentLevelHighScore.ToString();
			txtNewHighScore.SetActive(true);
			HighScore.SetActive(false);

			// Set newHighscore to true to show advert
			AdsManager.instance.isHighScore = true;

			// A new high score pays base times multiplier, for example 10 * 3 = 30 coins. The
			// analytics amount must match what is added.
			reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG*BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER;
			BunnyBank.AddToVirtualCurrency(reward);
			GAManager.instance.ResourceEvent (GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG*BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER, "MiniGameReward", "Coin");
		}

		else {
			// NOT A NEW HIGH SCORE
			reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG;
			BunnyBank.AddToVirtualCurrency(reward);
			GAManager.instance.ResourceEvent (GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG, "MiniGameReward", "Coin");
			// The score is stored as a float, so it is floored to show a whole number.
			txtHighScore.text = Mathf.Floor(currentLevelHighScore).ToString();
			HighScore.SetActive(true);
			UploadHighScore();
		}
		StartCoroutine (PlayCoinAnimation());

	}

	/// <summary>
	/// Waits one second, then counts 1..reward at 0.2 s per coin. A reward of 30 takes about 7
	/// seconds.
	/// </summary>
	IEnumerator PlayCoinAnimation() {

		yield return new WaitForSeconds (1f);

		// The display shows only this round's reward, not the wallet total.
		for (int i = 0; i < reward; i++) {
			yield return new WaitForSeconds (0.2f);
			EachCoinAnimation ();
			txtCoinsCurrency.text = (i + 1).ToString();

		}


	}

	void EachCoinAnimation() {

		// Each pulse takes 0.2 s, the same as the loop step, so the reset to scale 1 lands just
		// before the next pulse.
		LeanTween.scale (Coin, new Vector3 (1.3f, 1.3f, 1.3f), 0.2f).setOnComplete (scaleDone);

	}
	
	void scaleDone(){
		
		
		Coin.transform.localScale = new Vector3 (1f, 1f, 1f);

	}


	
	void GiveSocialComunicatorData() {
	}
	
//======== SAVE/LOAD ========//

	void LoadHighScore()
	{
		// If nothing is stored, the default is the current ticketsSlashed, which is 0 at Start.
		currentLevelHighScore = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], ticketsSlashed);
	}
	
	void SaveHighScore()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], ticketsSlashed);
		UploadHighScore();
	}
	
	void UploadHighScore()
	{
	}
}

using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager_BL : MonoBehaviour {
	
	public string miniGameName; //Descrição do mini game em relação ao nível

	public float timeToSting; //O tempo mínimo de picada é metade deste valor e o máximo é o dobro (em Lice_BL.cs)
	public float gameTimer; //Tempo do jogo
	public int numberOfLice; //número de lices mortos
	public int numberOfStingsLeft; //Número de picadas que podem acontecer antes de perder o jogo

	public GameObject[] bunnyStings; //Objetos de picada dos coelhos
	public GameObject winScreen; //Objeto da tela de vitória

	public Transform groupOfLice;
	public GameObject fly;

	public Text gameTimerTxt;
	public Text numberOfHopsTxt;
	public Text numberOfHopsWinTxt;

	public bool isGameActive;
	public int destroyedLice; //Number of lice destroyed. Each time this number reaches 6 the speed of the lice increases. The only way to destroy the lice is to tap over them.
	//Save States Info
	public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;
	public int currentLevelIndex;
	public float currentLevelHighScore;
	public GameObject txtNewHighScore;
	public GameObject HighScore;
	public Text txtHighScore;
	//Coins
	public Text txtCoinsCurrency;
	GameObject Coin;
	int reward;

	public float difficultyStep;

	/// <summary>
	/// Both bounds of the respawn delay drop by 0.25 in MakeFaster.
	/// </summary>
	private float randomTimeMax = 3f;
	private float randomTimeMin = 2f;

	/// <summary>
	/// Rough count of live flies. It goes down on each swat and up on each counted spawn;
	/// SpawnExtra flies are not counted. Slow respawns happen only while it is below 4.
	/// </summary>
	private float limit = 4f;

	public BunnyFace_BL myBunnyFace;

	// Use this for initialization
	void Start () {
		myBunnyFace = FindObjectOfType(typeof(BunnyFace_BL)) as BunnyFace_BL;

		currentLevelIndex = Application.loadedLevel;

		Lice_BL.difficulty = 1f;

		LoadHighScore();
	}

	void StartGame() {
		isGameActive = true;

		SpawnGroupOfLice();
	}

	/// <summary>
	/// Clears isGameActive first, so taps on flies and on the face stop counting once the round
	/// ends. A new best score earns BASE times MULTIPLYER coins. Otherwise the reward is just BASE.
	/// </summary>
	void WinScreen() {
		GiveSocialComunicatorData();
		isGameActive = false;
		StopAllCoroutines();	// no respawn after the end
		CancelInvoke();
		winScreen.SetActive (true);
		winScreen.GetComponent<Animation>().Play("anim_WinScreenMG");
		winScreen.SendMessage("StartFadeEffect");
		CrowdReaction crowdReaction = FindObjectOfType(typeof(CrowdReaction)) as CrowdReaction;
		crowdReaction.SendMessage("ShowCrowdReaction", numberOfLice);
		LevelRecordingManager levelRecordingManager = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
		levelRecordingManager.levelScore = numberOfLice;
		levelRecordingManager.SendMessage("OnLevelComplete");
		Coin = txtCoinsCurrency.transform.parent.GetChild(2).gameObject;
		if(numberOfLice > currentLevelHighScore)
		{
			currentLevelHighScore = numberOfLice;
			SaveHighScore();
			txtHighScore.text = currentLevelHighScore.ToString();
			txtNewHighScore.SetActive(true);
			HighScore.SetActive(false);
			AdsManager.instance.isHighScore = true;
			reward = (BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER);
			BunnyBank.AddToVirtualCurrency(reward);
			GAManager.instance.ResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER, "MiniGameReward", "Coin");
		}
		else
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
	/// Waits 1 s, then pulses the coin every 0.2 s, once per coin. For a reward of 10 that takes 3
	/// s. The label counts up 1..reward, so it shows the coins earned this round.
	/// </summary>
	IEnumerator PlayCoinAnimation ()
	{
		yield return new WaitForSeconds(1f);
		for(int i = 0; i < reward; i++)
		{
			yield return new WaitForSeconds(0.2f);
			EachCoinAnimation();
			txtCoinsCurrency.text = (i + 1).ToString();
		}
	}

	void EachCoinAnimation ()
	{
		LeanTween.scale(Coin, new Vector3(1.3f,1.3f,1.3f), 0.2f).setOnComplete(scaleDone);		
	}

	void scaleDone()
	{
		Coin.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	void GiveSocialComunicatorData ()
	{
	}

	void LoadHighScore()
	{
		// The key is taken by build index, so it must be inside playerPrefsLevelStrings. With no
		// saved value it falls back to the current numberOfLice.
		currentLevelHighScore = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], numberOfLice);
	}

	void SaveHighScore()
	{
		ObscuredPrefs.SetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], numberOfLice);
		UploadHighScore();
	}

	void UploadHighScore()
	{
	}

	public void DestroyedLice(){
		numberOfLice++;
		destroyedLice++;
		limit --;
		numberOfHopsTxt.text = numberOfLice.ToString ();
		numberOfHopsWinTxt.text = numberOfLice.ToString ();
		// Every 6 swats, difficulty rises by difficultyStep and respawns speed up. With a step of
		// 0.25, after 12 swats difficulty is 1.5, so flies move 1.5 times faster.
		if (destroyedLice == 6) {
			destroyedLice = 0;
			Lice_BL.difficulty += difficultyStep;
			MakeFaster();
		}

		// Once every counted fly is gone, one spawns right away instead of waiting for
		// SlowRespawn.
		if (limit == 0) {
			FastSpawnOne ();
		}
	}

	
	// Update is called once per frame
	void Update () {
		// Keeps only one SlowRespawn running while the game is on; the coroutine clears the flag
		// when it ends.
		if (!isSpawning && isGameActive) {
			StartCoroutine(SlowRespawn());
			isSpawning = true;
		}
	}

	bool isSpawning = false;

	void MakeFaster() {
		if (randomTimeMin == 0f) {
			return;
		}
		// randomTimeMin goes 2, 1.75, ... 0.25 and then stops (randomTimeMax 3 down to 1.25). That
		// is 7 steps, which is 42 swats.
		if (randomTimeMin > 0.3f) {
			randomTimeMin = randomTimeMin - 0.25f;
			randomTimeMax = randomTimeMax - 0.25f;
		}
	}

	void FastSpawnOne() {
		if (limit < 5) {
			limit ++;
			Instantiate (fly, new Vector3(0f, 0f, 0f), Quaternion.identity);
		}
	}

	IEnumerator SlowRespawn() {
		float r = Random.Range (randomTimeMin, randomTimeMax);
		yield return new WaitForSeconds (r);
		if (limit < 4) {
			limit ++;
			Instantiate (fly, new Vector3(0f, 0f, 0f), Quaternion.identity);
			// Values 71..99 pass, so about a 29% chance of an extra fly within 0–2 s.
			int roll = Random.Range(0,100);
			if (roll > 70) {
				float delay = Random.Range(0f, 2f);
				Invoke("SpawnExtra", delay);
			}
		}
		isSpawning = false;
	}

	void SpawnExtra() {
		Instantiate (fly, new Vector3(0f, 0f, 0f), Quaternion.identity);
	}

	void SpawnGroupOfLice ()
	{
		Instantiate(groupOfLice, new Vector3(0f, 0f, 0f), Quaternion.identity);
	}

	/// <summary>
	/// The marks at 2, 1 and 0 assume the round starts with 3 stings left. The third sting ends the
	/// round.
	/// </summary>
	public void BunnyGetStinged(){ //Bunny angry

		numberOfStingsLeft = numberOfStingsLeft - 1;
		GetComponent<AudioSource> ().Play ();
		myBunnyFace.BunnySting ();
		if (numberOfStingsLeft == 2) {
			bunnyStings[0].SetActive(true);
		}
		if (numberOfStingsLeft == 1) {
			bunnyStings[1].SetActive(true);
		}
		if (numberOfStingsLeft == 0) {
			bunnyStings[2].SetActive(true);
			WinScreen ();
		}
	}

}

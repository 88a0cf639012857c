using UnityEngine; // Imports the namespace so we can use Unity
using UnityEngine.UI; // Imports the namespace so we can use the UI
using System.Collections; // Imports the namespace so we can use ienumerators and stuff
using System.Collections.Generic; // Imports the namespace so we can create a list
using CodeStage.AntiCheat.ObscuredTypes; // Imports the namespace so we can save data using  obscured prefs

/// <summary>
/// Game manager This manages all the actors and UI elements of a game.  It takes player input and also decides when a game is a win or game over.'
/// </summary>
public class GameManager_WAM : MonoBehaviour
{
	/// <summary>
	/// Shown by nothing in this class. It is kept only for the Inspector or for other scripts.
	/// </summary>
	public string miniGameName;

	/// <summary>
	/// The magic hats.
	/// </summary>
	public Hat_WAM[] magicHats;  	

	
	/// <summary>
	/// The ui bunny happy.
	/// </summary>
	public GameObject[] uiBunnyHappy;

	/// <summary>
	/// The random hat count.
	/// </summary>
	private int randomHatCount;

	/// <summary>
	/// My score.
	/// </summary>
	public int myScore;

	/// <summary>
	/// The medium difficulty start score.
	/// </summary>
	public int mediumDifficultyStartScore;

	/// <summary>
	/// The hard difficulty start score.
	/// </summary>
	public int hardDifficultyStartScore;

	/// <summary>
	/// The wait time.
	/// </summary>
	public float waitTime;

	/// <summary>
	/// The number of bunnies left.
	/// </summary>
	public int numberOfBunniesLeft;

	/// <summary>
	/// The win screen.
	/// </summary>
	public GameObject WinScreen;

	/// <summary>
	/// The timer.
	/// </summary>
	public Text Timer;

	/// <summary>
	/// The score points.
	/// </summary>
	public Text scorePoints;	

	/// <summary>
	/// The win screen score points.
	/// </summary>
	public Text scorePointsWinScreen;	

	/// <summary>
	/// The currency points win screen.
	/// </summary>
	public Text currencyPointsWinScreen;	


	/// <summary>
	/// The croc getting hit sound FX.
	/// </summary>
	public AudioClip crocGettingHit;

	/// <summary>
	/// The croc bomb sound FX.
	/// </summary>
	public AudioClip crocBomb;

	/// <summary>
	/// The bunny getting hit sound FX.
	/// </summary>
	public AudioClip bunnyGettingHit;

	//Variables to carry the information of this level high score.
	public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;
	public int currentLevelIndex;
	public float currentLevelHighScore;

	/// <summary>
	/// The text of the New High Score/
	/// </summary>
	public GameObject txtNewHighScore;

	/// <summary>
	/// The text of the High Score
	/// </summary>
	public GameObject HighScore;

	/// <summary>
	/// The txt high score.
	/// </summary>
	public Text txtHighScore;

	/// <summary>
	/// The txt coins currency.
	/// </summary>
	public Text txtCoinsCurrency;

	/// <summary>
	/// Is is a new High Score?
	/// </summary>
	public bool isNewHighScore;

	/// <summary>
	/// Is the game active?
	/// </summary>
	public bool isGameActive;

	/// <summary>
	/// The txt faster.
	/// </summary>
	public Text txtFaster;

	/// <summary>
	/// The txt fasterer.
	/// </summary>
	public Text txtFasterer;

	/// <summary>
	/// The txt fastererer.
	/// </summary>
	public Text txtFastererer;

	/// <summary>
	/// The show faster.
	/// </summary>
	public bool showFaster;

	/// <summary>
	/// The show fasterer.
	/// </summary>
	public bool showFasterer;

	//Static variables (can be read outside script) 
	public static GameManager_WAM instance;

	// maintained for testing, so that we can watch the full wave arrangement
	private List<int> nextWave;

	/// <summary>
	/// The coin icon is found when the win screen opens. It pulses once for each coin counted.
	/// </summary>
	private GameObject Coin;
	private int reward;

	/// <summary>
	/// Seconds left in the round. Hits add timeBonus and bad hits subtract timePenalty, so it can
	/// go below zero and end the round at once.
	/// </summary>
	public float Clock = 30f; // countdown clock time (in seconds)
	public int requiredScore = 10;
	public float timeBonus = 1.5f;
	public float timePenalty = 6f;
	public int waveSize = 9;
	public int minCrocPerWave = 4;
	private bool finalDifficulty = false;
	/// <summary>
	/// The next score that makes the game harder. It steps through 10, 40, 70 and 100, then stops
	/// changing.
	/// </summary>
	private float scoreGoal = 10;


	/// <summary>
	/// For debug only - checks for acceptable mix of options in wave
	/// </summary>
	/// <returns><c>true</c>, if acceptable wave was ised, <c>false</c> otherwise.</returns>
	private bool isAcceptableWave()
	{
		int totalCroc = 0;
		for (int i  = 0; i < nextWave.Count ; ++i)
		{
			// Piece 1 counts as a croc here. Pieces are indexes into each hat's HatContents.
			if (nextWave[i] == 1) //croc
				++totalCroc;
		}
		if (totalCroc >= minCrocPerWave)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Generates the next wave array to be used to dole out the individual game pieces.
	/// </summary>
	private void generateNextWave()
	{
		// The wave is rebuilt from scratch, so nothing from an earlier wave carries over.
		nextWave.Clear ();
		for (int i=0; i<waveSize; ++i) 
		{
			// The integer Random.Range excludes its upper bound, so pieces are 0, 1 or 2. Every
			// hat needs at least three HatContents.
			nextWave.Add(Random.Range(0,3));
		}
	}

	/// <summary>
	/// Gets the next game piece.  If at the end of the wave, it continues providing game pieces from the next generated wave.
	/// </summary>
	/// <returns>The next game piece.</returns>
	public int getPiece()
	{

		// An empty wave is refilled here, so callers never run out. waveSize must be above zero,
		// or the read below has no element.
		if (nextWave.Count <= 0) 
		{
			generateNextWave ();
		}
		int nextPiece = nextWave[0];
		nextWave.RemoveAt(0);
		return nextPiece;
	}

	private void Awake()
	{
		// The list is created in Awake, so it exists before any Start or coroutine asks for a
		// piece.
		nextWave = new List<int>();
		instance = this;
	}

	/// <summary>
	/// Start this instance with initialized values
	/// </summary>
	private void Start()
	{
		myScore = 0; // current score

		// The scene build index picks this level's high-score key below.
		currentLevelIndex = Application.loadedLevel;

		// myScore has just been set to 0, so the high score defaults to 0 when nothing has been
		// saved yet.
		LoadHighScore ();

	}

	/// <summary>
	/// Starts the game setting the game active.
	/// </summary>
	void StartGame()
	{
		isGameActive = true;

		// Started by name, so the coroutine can also be stopped by name.
		StartCoroutine ("Countdown");
		StartCoroutine (GameLoop ());
	}

	/// <summary>
	/// Called when an active target is hit - correct behavior
	/// </summary>
	public void WinTime()
	{
		Clock += timeBonus;
	}

	/// <summary>
	/// Called when an active target is hit - incorrect behavior
	/// </summary>
	public void LoseTime()
	{
		Clock -= timePenalty;
	}

	/// <summary>
	/// The clock countdown
	/// </summary>
	/// <returns>The countdown.</returns>
	IEnumerator Countdown()
	{
		// The loop ends when the clock runs out or when something else ends the game, such as
		// losing all bunnies.
		while (Clock > 0f && isGameActive == true) 
		{
			Clock -= Time.deltaTime;
			CheckScoreForTimeBonus();
			yield return null;  
		}
		// The win screen is shown only if the game is still active, so it is not shown a second
		// time.
		if (isGameActive)
		{
			ShowWinScreen ();
		}
	}

	/// <summary>
	/// Checks the score for time bonus.
	/// </summary>
	void CheckScoreForTimeBonus()
	{
		// Each time the score passes the goal, the bonus shrinks by 0.1 and waitTime by 0.4. The
		// goal then rises by 30. After the goal of 100 is passed, it becomes 130 and the tuning
		// stops, after four steps in total.
		if (myScore > scoreGoal && !finalDifficulty) 
		{
			timeBonus -= 0.1f;
			waitTime -= 0.4f;
			scoreGoal += 30;
			if (scoreGoal > 100) {
				finalDifficulty = true;
				
			}
		}
	}

	/// <summary>
	/// Called each frame - updates the UI
	/// </summary>
	private void Update()
	{
		scorePoints.text = myScore.ToString ();  					// Displays the score
		scorePointsWinScreen.text = myScore.ToString ();  
	}

	/// <summary>
	/// Shows the win screen and gives the reward.
	/// </summary>
	void ShowWinScreen()
	{
		GiveSocialComunicatorData ();

		isGameActive = false;

		WinScreen.SetActive (true);
		WinScreen.GetComponent<Animation> ().Play ("anim_WinScreenMG");
		WinScreen.SendMessage ("StartFadeEffect");

		CrowdReaction myCrowdReaction = FindObjectOfType (typeof(CrowdReaction)) as CrowdReaction;
		myCrowdReaction.SendMessage ("ShowCrowdReaction", myScore);

		LevelRecordingManager myLevelRecordingManager = FindObjectOfType (typeof(LevelRecordingManager)) as LevelRecordingManager;
		myLevelRecordingManager.levelScore = myScore;
		myLevelRecordingManager.SendMessage ("OnLevelComplete");

		// This assumes the coin icon is the third child of the currency text's parent.
		Coin = txtCoinsCurrency.transform.parent.GetChild (2).gameObject;
		// A new high score pays base times multiplier. A normal result pays base only. The else-if
		// skips payment once a new high score has been set in this session.
		if (myScore > currentLevelHighScore) {
			currentLevelHighScore = myScore;
			SaveHighScore ();
			txtNewHighScore.SetActive (true);
			HighScore.SetActive (false);
			isNewHighScore = true;
			txtHighScore.text = currentLevelHighScore.ToString ();
			AdsManager.instance.isHighScore = true;
			reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG * BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER;
			BunnyBank.AddToVirtualCurrency (reward);	
			GAManager.instance.ResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG*BunnyBank.REWARD_VIRTUAL_CURRENCY_MULTIPLYER, "MiniGameReward", "Coin");
		} else if(!isNewHighScore) {
			reward = BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG;
			BunnyBank.AddToVirtualCurrency (reward);
			GAManager.instance.ResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", BunnyBank.REWARD_VIRTUAL_CURRENCY_BASE_MG, "MiniGameReward", "Coin");
		
			txtHighScore.text = Mathf.Floor(currentLevelHighScore).ToString ();
			HighScore.SetActive (true);
			UploadHighScore();
		}

		StartCoroutine (PlayCoinAnimation ());


	}
	IEnumerator PlayCoinAnimation()
	{
		yield return new WaitForSeconds (1);

		// Counts up one coin every 0.2 seconds after a 1 second pause. A reward of 10 takes 3
		// seconds.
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
		// The key is looked up by scene index, so playerPrefsLevelStrings must have an entry for
		// this scene.
		currentLevelHighScore = ObscuredPrefs.GetFloat (myLevelPlayerPrefsStrings.playerPrefsLevelStrings [currentLevelIndex], (float)myScore);

	}

	/// <summary>
	/// Saves the high score.
	/// </summary>
	void SaveHighScore() {
		ObscuredPrefs.SetFloat (myLevelPlayerPrefsStrings.playerPrefsLevelStrings [currentLevelIndex], (float)myScore);
		UploadHighScore ();
	}

	/// <summary>
	/// Uploads the high score.
	/// </summary>
	void UploadHighScore()
	{
	}

	/// <summary>
	/// Makes hats come out from random positions in parallel
	/// </summary>
	/// <param name="time">Time.</param>
	private void RandomHatsActivate(float time)
	{
		// Random.Range with ints excludes the maximum, so between 1 and all hats come up. They are
		// always taken from the start of the array.
		randomHatCount = Random.Range(1, magicHats.Length+1);

		for (int i = 0; i < randomHatCount; i++)
		{
			magicHats[i].BeginHatContentAppear(time);
		}
	}

	/// <summary>
	/// Makes the game change
	/// </summary>
	/// <returns>The loop. - represents a level of game difficulty</returns>
	IEnumerator GameLoop()
	{
		// The stages are: medium up to hard sets 2.5, hard up to twice hard sets 2, twice hard
		// sets 1.5, and three times hard sets 1.25. Each flag makes its banner show once.
		while (Clock > 0) 
		{
			if (myScore >= mediumDifficultyStartScore && myScore <= hardDifficultyStartScore && !showFaster) 
			{
				showFaster = true;
				waitTime = 2.5f;

				txtFaster.gameObject.SetActive (true);
				txtFaster.GetComponent<Animation> ().Play ("Anim_FasterScaleUpDown_01");

				// Showing a banner holds up hat spawning for 2 seconds.
				yield return new WaitForSeconds (2.0f);
				txtFaster.gameObject.SetActive (false);
			}

			if (myScore >= hardDifficultyStartScore && myScore <= hardDifficultyStartScore + hardDifficultyStartScore && !showFasterer) 
			{
				showFasterer = true;
				waitTime = 2;

				txtFasterer.gameObject.SetActive(true);
				txtFasterer.GetComponent<Animation>().Play("Anim_FasterScaleUpDown_01");

				yield return new WaitForSeconds(2.0f);
				txtFasterer.gameObject.SetActive(false);
			}

			// Clearing showFaster here cannot bring back the first banner, because the score is
			// already above its range.
			if (myScore >= hardDifficultyStartScore + hardDifficultyStartScore && showFaster ) 
			{
				showFaster = false;			
				waitTime = 1.5f;

				txtFastererer.gameObject.SetActive (true);
				txtFastererer.GetComponent<Animation> ().Play ("Anim_FasterScaleUpDown_01");

				yield return new WaitForSeconds (2.0f);
				txtFastererer.gameObject.SetActive (false);
			}

			if (myScore >= hardDifficultyStartScore + hardDifficultyStartScore + hardDifficultyStartScore && showFasterer ) 
			{
				showFasterer = false;			
				waitTime = 1.25f;

				txtFasterer.gameObject.SetActive (true);
				txtFasterer.GetComponent<Animation> ().Play ("Anim_FasterScaleUpDown_01");

				yield return new WaitForSeconds (2.0f);
				txtFasterer.gameObject.SetActive (false);
			}

			// waitTime serves as both how long the hats stay up and the gap before the next spawn.
			RandomHatsActivate(waitTime);
			yield return new WaitForSeconds(waitTime);
		}

	}

	/// <summary>
	/// Signal that a croc was hit - score.
	/// </summary>
	public void WinBunny()
	{
		myScore += 1;

		GetComponent<AudioSource> ().clip = crocGettingHit;
		GetComponent<AudioSource> ().Play ();

	}

	/// <summary>
	/// Signal that a bunny was selected  - lose
	/// </summary>
	public void LoseBunny(bool isBomb)
	{
		// Reaching zero ends the round, even if time is left.
		numberOfBunniesLeft -= 1; 

		if (numberOfBunniesLeft <= 0) 
		{
			ShowWinScreen();

		}

		UpdateUIKeys();

		if (isBomb == false) {
			GetComponent<AudioSource> ().clip = bunnyGettingHit;
			GetComponent<AudioSource> ().Play ();
		} else if (isBomb == true) {
			GetComponent<AudioSource> ().clip = crocBomb;
			GetComponent<AudioSource> ().Play ();
		}

	}

	/// <summary>
	/// Lose a bunny - used in the UI to span how many bunnies are still out there
	/// </summary>
	void UpdateUIKeys()
	{
		// This assumes three bunny icons and a starting count of 3. Icons are hidden in order as
		// the count reaches 2, 1 and 0.
		if (numberOfBunniesLeft == 2) 
		{
			uiBunnyHappy [0].SetActive (false);
		}
		if (numberOfBunniesLeft == 1) {
			uiBunnyHappy [1].SetActive (false);
		}
		if (numberOfBunniesLeft == 0) {
			uiBunnyHappy [2].SetActive (false);
		}
	}
}

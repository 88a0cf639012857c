/*
 * Runs the in-level interface and end-of-level scoring. Awake registers a singleton and finds the
 * spawner, level intro, counter text and pause panel. Start splits HPMax among bunnies, treats,
 * treat chaining and freed animals by what the level contains, then loads the stored high score
 * unless this is a cutscene. GameFinalResult later turns GameState counts into a rounded score,
 * records it, saves a new high score, checks mini-game unlock pop-ups and updates achievements.
 * The pause, resume, menu, next-level and restart buttons also set Time.timeScale and the music
 * volume.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIManager_inGame : MonoBehaviour {
    
	private static UIManager_inGame m_instance;
	public static UIManager_inGame instance
	{
		get {
			if(m_instance == null)
			{
				Debug.LogError("Attempting to access UI Manager before it's been created.");
			}

			return m_instance;
		}
	}
	
	public Spawner mySpawner;
    public GameObject PauseMenu;
	public GameObject myTutorialCanvas;
	public bool isTutorialCanvasActive;
    public TextMesh savedNoOfBunnies;
    public Slider happyMeter;
    public Image happyMeterFill;
    public Text txtHM;
    public float happyMeterSpeed = 2f;
	
    public GameObject WSTreatsGO;
    public GameObject WSAnimalsGO;
    public GameObject WSLostBunniesGO;

    public string restartThisLvl;

    /// <summary>
    /// Full happy meter score; ScoringCalculation divides it among the level's categories and
    /// getHappyMeterPoints divides by it.
    /// </summary>
    public float HPMax = 100f;

    public float bunnyPoints;
    public float treatsPoints;
    public float freeAnimalsPoints;
    public float treatsChainBonus;

    public float HMpoints;

    public float singleBunnyPoints;
    public float singleTreatPoints;

    public PickupManager myPickupManager;

    /// <summary>
    /// Added once per lost bunny, so each loss costs 5 points by default.
    /// </summary>
    public float bunnyMinusPoints = -5f;

    public bool isFirstLevel;

    public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;
    private float currentLevelHighScore;
    public int currentLevelIndex;

    public MusicManager myMusicManage;
    public float pauseMusicVolume;

    public ChainPanel myChainPanel;

    public LevelIntro myLevelIntro;

    public GameObject[] bunnyResultFaces;

    public GameObject[] quotesResultText;

    public bool isCutscene; //Check if Cutscene True or False
	
	public Image lostBunnyFlash;
	
	
	public TurnOffParticle[] winScreenParticleEffects;
	
	public SocialAchievementSystem slac;
	
	public GameObject myPopUpMiniGameNotice;
	public Text txtPopUpMiniGameName;
	public GameObject[] miniGamesNames;

	public WinScreenStats _winScreenStats;

	public GameObject mySavedNo;
	
	private float animWaitTime = 0.8f;
	private float inBetweenTime = 0.2f;


//Showcase Moving Bars
    private float barBunnyPoints;
    private float barLostBunnyPoints;
    private float barTreatPoints;
    private float barChainingPoints;
    private float barAnimalPoints;
    public CutoffController bunnySwirl;
    public CutoffController treatSwirl;
    public CutoffController chainSwirl;
    public CutoffController animalSwirl;
    public GameObject savedBunniesPointsHandle;
    public GameObject lostBunniesPointsHandle;
    public GameObject treatPointsHandle;
    public GameObject chainingPointsHandle;
    public GameObject animalPointsHandle;
	
	void Awake()
	{
		// A second instance logs an error but still replaces the stored one, so the last Awake
		// wins.
		if(m_instance != null){
			Debug.LogError("More than one copy of UI Manager exists.");
		}
		
		m_instance = this;
		
        mySpawner = FindObjectOfType(typeof(Spawner)) as Spawner;
        myLevelIntro = FindObjectOfType(typeof(LevelIntro)) as LevelIntro;


        // The scene needs an active object named NumberOfBunniesNeeded with a TextMesh, or
        // GetComponent is called on null.
        savedNoOfBunnies = GameObject.Find("NumberOfBunniesNeeded").GetComponent<TextMesh>();

        restartThisLvl = Application.loadedLevelName;
        currentLevelIndex = Application.loadedLevel;

        // Without an inspector-assigned pause panel, the scene object named "Panel_Pause-J" is
        // used, which must be active at load for Find to see it.
        if (PauseMenu == null) {
            PauseMenu = GameObject.Find("Panel_Pause-J");
            PauseMenu.SetActive(false);
        } else {
            PauseMenu.SetActive(false);
        }

        ObscuredPrefs.SetInt("LASTLEVELINDEX", currentLevelIndex);
    }

    void Start () {
        // The tutorial canvas is optional; PauseGame and UnPauseGame only toggle it when it was
        // found.
        isTutorialCanvasActive = true;
		myTutorialCanvas = GameObject.Find("Canvas_Tutorials");
		if(myTutorialCanvas == null){
			isTutorialCanvasActive = false;
		}


        if(!GameState.Instance.isPlatformer){
        }
        // Runs before LoadHighScore and needs myLevelIntro from Awake and GameState.Instance to
        // exist by now.
        ScoringCalculation();

        if(!isCutscene){
            LoadHighScore();
        }
    }


    /// <summary>
    /// Splits HPMax among whatever the level contains. All of it goes to bunnies when there is no
    /// pickup UI, or when there are neither treats nor animals. Treats only gives thirds to
    /// bunnies, treats and the chain bonus. Animals only gives halves to bunnies and freed animals.
    /// Both gives quarters to all four. Fields a branch doesn't set keep their earlier values. With
    /// both, 5 target bunnies and 4 treats, each bunny is worth 25/5 = 5 and each treat 25/4 =
    /// 6.25.
    /// </summary>
    public void ScoringCalculation(){
        //Points Calculation
        //
        //Set 100 Points as your score 
        //
        if(myLevelIntro.isNoPickUpUI){
            bunnyPoints = HPMax;

            singleBunnyPoints = bunnyPoints / GameState.Instance.targetBunnies;
        }else if(!GameState.Instance.hasTreats && !GameState.Instance.hasAnimals){
            //HappyMeter Points
            //If Targeted bunnies 5, 100/5 = 20 points worth per bunny. Pickup 5 bunnies sum up points
            bunnyPoints = HPMax;

            //Points for each bunny determined from the targeted new pickable required
            singleBunnyPoints = bunnyPoints / GameState.Instance.targetBunnies;
        }else if(!GameState.Instance.hasAnimals){
            bunnyPoints = HPMax / 3f;

            singleBunnyPoints = bunnyPoints / GameState.Instance.targetBunnies;

            treatsPoints = HPMax / 3f;
            
            singleTreatPoints = treatsPoints / GameState.Instance.TreatsInScene.Length;
            treatsChainBonus = HPMax / 3f;
        }else if(!GameState.Instance.hasTreats){
            bunnyPoints = HPMax / 2f;

            singleBunnyPoints = bunnyPoints / GameState.Instance.targetBunnies;

            freeAnimalsPoints = HPMax / 2f;
        }else if(GameState.Instance.hasTreats && GameState.Instance.hasAnimals){
            bunnyPoints = HPMax / 4f;

            singleBunnyPoints = bunnyPoints / GameState.Instance.targetBunnies;


            treatsPoints = HPMax / 4f;
            
            singleTreatPoints = treatsPoints / GameState.Instance.TreatsInScene.Length;

            treatsChainBonus = HPMax / 4f;

            freeAnimalsPoints = HPMax / 4f;
        }
    } 


    /// <summary>
    /// Saved bunnies and collected treats score per item, and each lost bunny adds
    /// bunnyMinusPoints. The animal bonus counts only when every caged animal is freed, and the
    /// chain bonus only when PickupManager reports the pickups chained. With the quarter split, 5
    /// saved, 4 treats, 1 lost, chained and all animals free gives 25 + 25 - 5 + 25 + 25 = 95.
    /// </summary>
    public void GameFinalResult(){
        //
        //BAR DISPLAY VARIABLES
        //
        barBunnyPoints = GameState.Instance.savedBunnies * singleBunnyPoints;
        barLostBunnyPoints = GameState.Instance.lostBunnies * bunnyMinusPoints;
        barTreatPoints = GameState.Instance.TreatsCount * singleTreatPoints;
        barChainingPoints = PickupManager.Instance.isPUChained ? treatsChainBonus : 0f;

        barAnimalPoints = GameState.Instance.AnimalsCount == GameState.Instance.CagedAnimalsInScene.Length ? freeAnimalsPoints : 0f;
        

        //POINTS TO BE DISPLAYED ON BOTTOM BAR
        if(isFirstLevel){
            HMpoints = (GameState.Instance.savedBunnies * singleBunnyPoints) + (GameState.Instance.TreatsCount * singleTreatPoints) + (GameState.Instance.lostBunnies * bunnyMinusPoints);

            
        }else{
            HMpoints = (GameState.Instance.savedBunnies * singleBunnyPoints) + (GameState.Instance.TreatsCount * singleTreatPoints) + (GameState.Instance.lostBunnies * bunnyMinusPoints);
        }

        if(GameState.Instance.AnimalsCount == GameState.Instance.CagedAnimalsInScene.Length){
            HMpoints += freeAnimalsPoints;
        }

        if(PickupManager.Instance.isPUChained){
            HMpoints += treatsChainBonus;
        }

        //
        //NEW KEY NEED TO MINUS FIRST TREAT AWAY
        //
        if(GameState.Instance.gotKey){
            HMpoints -= singleTreatPoints;
            barTreatPoints -= singleTreatPoints;
        }


        HMpoints = Mathf.Round(HMpoints);


        LevelRecordingManager levelRecManage = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
        // HMpoints is already rounded, so the int cast drops nothing.
        levelRecManage.levelScore = (int)HMpoints;

        // Keeps the higher of the stored score and this one.
        SaveHighScore();

		CheckMiniGamePopUp();

		UpdateAchievements();
    }

    void HappyMeterAnim(){
    }

    /// <summary>
    /// Score as a fraction of the full meter, so 89 of 100 gives 0.89.
    /// </summary>
    public float getHappyMeterPoints(){
        return HMpoints / HPMax;
    }

    void LoadHighScore(){
        // The key is this level's entry in the per-level string table; with nothing stored, the
        // default is HMpoints as it stands when Start calls this.
        currentLevelHighScore = ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], HMpoints);
    }
    void SaveHighScore(){
        // Compares with the value read at Start, not a fresh read.
        if (HMpoints >= currentLevelHighScore)
        ObscuredPrefs.SetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], HMpoints);
    }


    void setSavedBunnies () {
        if(!GameState.Instance.isPlatformer){
            int remainNoOfBunnies = 0;
            // More saved than targeted gives a negative remainder, which is shown as 0: 5 targeted
            // and 7 saved gives -2 and shows 0.
            remainNoOfBunnies = GameState.Instance.targetBunnies - GameState.Instance.savedBunnies;
            savedNoOfBunnies.text = remainNoOfBunnies.ToString();
            if (remainNoOfBunnies < 0) {
                savedNoOfBunnies.text = "0";
            }
        }
    }

    void UpdateInterface () {
        setSavedBunnies();

        // Each win-screen section is shown only when its object is assigned and the level has that
        // kind of content or, for lost bunnies, at least one loss.
        if (GameState.Instance.hasTreats && WSTreatsGO != null) {
            WSTreatsGO.SetActive(true);
        }
        if (GameState.Instance.hasAnimals && WSAnimalsGO != null) {
            WSAnimalsGO.SetActive(true);
        }

        if (GameState.Instance.lostBunnies > 0 && WSLostBunniesGO != null) {
            WSLostBunniesGO.SetActive(true);
        }
    }
	
	void UpdateAchievements(){
		slac = FindObjectOfType(typeof(SocialAchievementSystem)) as SocialAchievementSystem;
		slac.SendMessage("UpdateOverAllGameScoreAchievemnts");
		
		// Finishing the levels at build indices 12, 27, 44 and 63 also sends the matching
		// world-finish achievement message.
		if(currentLevelIndex == 12){
			slac.SendMessage("UnlockFinishCircusWorldAchievement");
		}
		if(currentLevelIndex == 27){
			slac.SendMessage("UnlockFinishCityWorldAchievement");
		}
		if(currentLevelIndex == 44){
			slac.SendMessage("UnlockFinishForestWorldAchievement");
		}
		if(currentLevelIndex == 63){
			slac.SendMessage("UnlockFinishHappyFarmWorldAchievement");
		}
	}
	
	//Check if Secret Level Unlocked for PopUps
	void CheckMiniGamePopUp(){
		bool isNewMgUnlocked = false;

		//GET SECRET LEVEL ORDER THAT IS UNLOCKED
		int secretLevelOrder = 0;
		secretLevelOrder = ObscuredPrefs.GetInt("SECRETLEVELORDER", secretLevelOrder);

		int miniGamePopUpOrder = 0;
		miniGamePopUpOrder = ObscuredPrefs.GetInt("MGPOPUPORDER", miniGamePopUpOrder);

        print(miniGamePopUpOrder);

		//From 0
		if(secretLevelOrder == 1 && miniGamePopUpOrder == 0){
			miniGamesNames[0].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 1);
			isNewMgUnlocked = true;

		}else if(secretLevelOrder == 2 && miniGamePopUpOrder == 1){
			miniGamesNames[1].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 2);
			isNewMgUnlocked = true;

		}else if(secretLevelOrder == 3 && miniGamePopUpOrder == 2){
			miniGamesNames[2].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 3);
			isNewMgUnlocked = true;
			
		}else if(secretLevelOrder == 4 && miniGamePopUpOrder == 3){
			miniGamesNames[3].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 4);
			isNewMgUnlocked = true;
			
		}else if(secretLevelOrder == 5 && miniGamePopUpOrder == 4){
			miniGamesNames[4].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 5);
			isNewMgUnlocked = true;
			
		}else if(secretLevelOrder == 6 && miniGamePopUpOrder == 5){
			miniGamesNames[5].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 6);
			isNewMgUnlocked = true;
			
		}else if(secretLevelOrder == 7 && miniGamePopUpOrder == 6){
			miniGamesNames[6].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 7);
			isNewMgUnlocked = true;

		}
		
		// Only raises the win screen's flag; nothing here clears it.
		if(isNewMgUnlocked){
			_winScreenStats.isNewMgUnlocked = true;
		}
	}
	
	
	IEnumerator PopUpNoticeAnimation(){
		// WaitForSeconds uses scaled time, so this does not finish while timeScale is 0.
		yield return new WaitForSeconds(1.5f);
		myPopUpMiniGameNotice.SetActive(true);
	}
	
	//PAUSE BUTTON
    public void PauseGame() {
		if(myTutorialCanvas){
			myTutorialCanvas.SetActive(false);
		}
		
        // The music manager is looked up only on the first pause and then kept; UnPauseGame reads
        // the same field.
        if (myMusicManage == null) {
            myMusicManage = (MusicManager)FindObjectOfType(typeof(MusicManager));
        }

        // Paused music plays at a quarter of the saved volume, or of 1 when none is saved.
        pauseMusicVolume = ObscuredPrefs.GetFloat("MUSICVOLUME",1);
        pauseMusicVolume *= 0.25f;

        myMusicManage.GetComponent<AudioSource>().volume = pauseMusicVolume;

        PauseMenu.SetActive(true);
        Time.timeScale = 0;
        GameState.Instance.isPaused = true;
    }

    //RESUME GAME BUTTON
    public void UnPauseGame() {
		if(myTutorialCanvas){
			myTutorialCanvas.SetActive(true);
		}
		
        float getResumeVolume = ObscuredPrefs.GetFloat("MUSICVOLUME",1);
		
        // Needs myMusicManage from the inspector or an earlier PauseGame.
        myMusicManage.GetComponent<AudioSource>().volume = getResumeVolume;

        PauseMenu.SetActive(false);
        Time.timeScale = 1;
        GameState.Instance.isPaused = false;
    }

    //Back to Menu
    public void BackToMenu() {
        LevelRecordingManager levelRecManage = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
        levelRecManage.SendMessage("OnLevelExit");

        // timeScale is global and survives the scene change, so it is reset to 1 before loading.
        Time.timeScale = 1;

        GameState.Instance.SendMessage("LoadLevel", "Scene__LevelsMenu");
    }


    public void NextLevel() {
        LevelRecordingManager levelRecManage = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
        levelRecManage.SendMessage("OnLevelExit");

        Time.timeScale = 1;
        int curLevel = Application.loadedLevel;
        int nextLevel = curLevel + 1;
        int oldWorldID = WorldLevelManager.WhatsCurrentWorld(curLevel);
        int newWorldID = WorldLevelManager.WhatsCurrentWorld(nextLevel);

        // Moving into a different world registers the finished world's score first.
        if (oldWorldID != newWorldID) {
            GameState.Instance.RegisterWorldScore(oldWorldID);
        }

        // currentLevelIndex is the build index from Awake; level 64 goes to the end-game result
        // scene instead of the next index.
        if (currentLevelIndex == 64) {
            GameState.Instance.SendMessage("LoadLevel", "Scene_EndGameResult_01");
        }else{
            GameState.Instance.SendMessage("LoadLevel", Application.loadedLevel + 1);
        }

        FadeoutPE();
    }

    //Restart (Scene Reload)
    public void RestartLevel() {
        LevelRecordingManager levelRecManage = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
        levelRecManage.SendMessage("OnLevelRestart");

        Time.timeScale = 1;

        // Reloads by the scene name stored in Awake; the volume reset below still runs before this
        // method returns.
        Application.LoadLevel(restartThisLvl);

        if (myMusicManage == null) {
            myMusicManage = (MusicManager)FindObjectOfType(typeof(MusicManager));
        }
        float getResumeVolume = ObscuredPrefs.GetFloat("MUSICVOLUME",1);
        myMusicManage.GetComponent<AudioSource>().volume = getResumeVolume;
    }

    void FadeoutPE() {
        for (int i = 0; i < winScreenParticleEffects.Length; i++) {
        }
    }
}

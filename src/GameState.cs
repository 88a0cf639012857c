/*
 * Runs the bookkeeping for one level as a scene singleton. It counts spawned, saved and lost
 * bunnies, walls and freed animals, decides win and loss, and sends analytics progression events.
 * Awake sets the instance, finds the Spawner, and gets or creates a persistent data object that
 * survives scene loads. Start scans the scene for tagged treats and caged animals, restores the
 * saved snapshot if it belongs to this scene, then clears it. SaveLevelState writes that snapshot
 * before a portal trip and RestoreState replays it on return. Wins and losses travel as messages
 * on this GameObject to handlers that send the analytics events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Xml.Serialization;
/// <summary>
/// GameState that manages everything in the current level.
/// </summary>
public class GameState : MonoBehaviour
{
    #region Variables & Objects
    //------------------------------------------SINGLETON-----Use GameState.Instance.<public method> to call a public method----------------------------------------
    static GameState m_instance; //Static instance of GameState which allows it to be accessed by any other script.
    /// <summary>
    /// When no instance exists the getter only logs an error and still returns null, so callers
    /// that run before Awake get a null reference.
    /// </summary>
    public static GameState Instance { get { if (m_instance == null) { Debug.LogError("Attempting to access GameState before it's been created."); } return m_instance; } }
    //-------------------------------------------------------------------------------------------------------------------------------------------------------------



    [Space(20)]
    [HelpBox("GameState that manages everything in the current level.", HelpBoxMessageType.Info)]

    //-------------------------------------------BUNNY COUNT VARIABLES----------------------------------------------
    public int targetBunnies; //What is the target number of bunnies that need to be escaped in the level to win.

    /// <summary>
    /// With lostBunniesLimit at 0 or below, CheckLoss never ends the level, however many bunnies
    /// are lost.
    /// </summary>
    [HelpBox("Bunnies needed to escape before showing Win Screen", HelpBoxMessageType.Info)]
    public int lostBunniesLimit; //What is the target number of bunnies that lost in the level to call you Loss.

    [HelpBox("Bunnies needed to lost before showing Lose Screen", HelpBoxMessageType.Info)]
    [ShowOnly]public int onScreenBunnies; //How many bunnies are currently spawned/alive in the level.

	[ShowOnly] public int savedBunnies; //How many bunnies have been saved (escaped through the goal).
    [ShowOnly] public int lostBunnies; //How many bunnies have been lost (died).



	[ShowOnly] public int spawnedWalls; //How many walls where spawned in the level.

	[ShowOnly] public int TreatsCount; //How many pickups have been caught .
	/// <summary>
	/// Raised by CaughtAnimals. SaveLevelState stores only whether it is above zero, so after a
	/// restore it is 0 or 1.
	/// </summary>
	public int AnimalsCount; //How many animals have been caught .

	/// <summary>
	/// Once levelComplete or levelLost is true, SaveBunnies, LoseBunnies and invokeLevelCOmplete
	/// all return at once, so counts freeze after the result.
	/// </summary>
	[ShowOnly] public bool levelComplete; //Level complete
	[ShowOnly] public bool levelLost; //Level lost
	/// <summary>
	/// Saved with the snapshot; if it is restored as true, every object tagged "Key" is destroyed
	/// so the key can't be collected twice.
	/// </summary>
	[ShowOnly] public bool gotKey; //gotKey in Scene

    /// <summary>
    /// In platformer mode UpdateBunnyCountUI does nothing and LoseBunnies only prints, so lost
    /// counts and the loss check never change.
    /// </summary>
    public bool isPlatformer;


    [HelpBox("If turned on, spawning walls would be disabled", HelpBoxMessageType.Info)]

    //------------------------------------------SEQUENTIAL PICKUPS--------------------------------------

    [ShowOnly]public bool hasTreats;
    /// <summary>
    /// Set in Start when any object tagged "AnimalsCaged" exists; RestoreState checks it before
    /// removing caged animals.
    /// </summary>
    [ShowOnly]public bool hasAnimals;
    /// <summary>
    /// Set true by OnTouchPortal right after the snapshot is written.
    /// </summary>
    [ShowOnly]public bool isPaused;
    /// <summary>
    /// When true, RestoreState deactivates myTutorialLevel, so a level resumed from a portal skips
    /// its tutorial object.
    /// </summary>
    public bool isTutorialLevel;
    /// <summary>
    /// Filled in Start from the "Treats" tag; MakeSequenceComplete destroys every entry when a
    /// saved state is restored.
    /// </summary>
    [ShowOnly]public GameObject[] TreatsInScene; //How many treats in the level

    /// <summary>
    /// Filled in Start from the "AnimalsCaged" tag. RestoreState destroys its first entry when an
    /// animal was freed, and an empty array makes invokeLevelCOmplete queue setSavedFalse.
    /// </summary>
    [HelpBox("Generated when in Play mode.", HelpBoxMessageType.Warning)]
    [ShowOnly] public GameObject[] CagedAnimalsInScene; //How many caged-animals in the level

    [HelpBox("Generated when in Play mode.", HelpBoxMessageType.Warning)]
    public GameObject[] cagedAnimalsWinPanel; //How many caged-animals in the level for win panel

    public GameObject myTutorialLevel;
    public GameObject portalBunny;
    [HideInInspector]public bool touchLocked = false; //Lock all touches on the level
    #endregion

    #region Save Variavbles

    /// <summary>
    /// Instantiated only when no object named "PersistentLevelData" exists yet; later scenes reuse
    /// that survivor instead.
    /// </summary>
    public Transform persistentLevelDataTemplate;
    public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;
    /// <summary>
    /// Points at the component on the surviving container, so values written here outlast the scene
    /// reload that happens on returning from a portal.
    /// </summary>
    [ShowOnly] public PersistentLevelData persistentLevelData;
    Transform persistentLevelDataObject;
    Spawner levelSpawner; //Reference for the Spawner used in this level.
    /// <summary>
    /// Stays null until RegisterBunnyKiller or RestoreState assigns it. The snapshot holds the same
    /// list object, not a copy.
    /// </summary>
    private List<string> bunnyKillers;
    bool attemptedSecretLevel;
    #endregion

    /// <summary>
    /// Replaced by GenerateNewUserID; every GameState shares it because it is static.
    /// </summary>
    public static string userIdentifier = "defaultUser";
    public static System.Random rand = new System.Random();

    #region In-Game Feedback vars
    /// <summary>
    /// Seconds CheckVictory waits before invokeLevelCOmplete runs; the platformer path uses a fixed
    /// 1 second instead.
    /// </summary>
    public float winScreenDelay = 1f;
    /// <summary>
    /// Passed as the episode name in all three analytics progression events.
    /// </summary>
    public string episodeName = "Circus";
    #endregion

    #region Singleton and userId & itemFeedbck Setup
    private void Awake()
    {
        // A second GameState only logs an error; it still takes over the static instance, so the
        // newest copy wins.
        if (m_instance != null) { Debug.LogError("More than one copy of PickUp Manager exists."); } //If there's another GameState already alive than the current, then report an Error. 
        m_instance = this; //Declare the current manager to be this 1
        // The Spawner found here is used by UpdateBunnyCountUI two lines below, by SaveLevelState
        // and by RestoreState.
        levelSpawner = FindObjectOfType(typeof(Spawner)) as Spawner; //Loook for the Level Spawner Script and keep a reference to it
        // Must run in Awake so persistentLevelData is set before Start checks it for a saved
        // level.
        CheckForLevelData();
        // FingerTouch.locked is reached through its type, so it is static and outlives scene
        // loads; clearing it starts each level empty.
        FingerTouch.locked.Clear();
        Application.targetFrameRate = 60;
        UpdateBunnyCountUI();
    }
    /// <summary>
    /// Builds "player_", then five capital letters, then year, month and day with no zero padding.
    /// Random.Range(0, 26) excludes 26, so 65..90 covers 'A' to 'Z'.
    /// </summary>
    public static void GenerateNewUserID()
    {
        string randomAlphaPart = "player_";
        for (int i = 0; i < 5; i++)
        {
            randomAlphaPart += (char)(65 + UnityEngine.Random.Range(0, 26));
        }
        userIdentifier = randomAlphaPart + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day;
    }
    #endregion

    #region Level Setup
    void Start()
    {
        // The tag scans must come before RestoreState, which reads hasAnimals, CagedAnimalsInScene
        // and TreatsInScene.
        TreatsInScene = GameObject.FindGameObjectsWithTag("Treats");
        CagedAnimalsInScene = GameObject.FindGameObjectsWithTag("AnimalsCaged");
        if (TreatsInScene.Length >= 1) {
            hasTreats = true;
        }
        if (CagedAnimalsInScene.Length >= 1) {
            hasAnimals = true;
        }


        //++++++++++++++ RESTORE STATE +++++++++++++++++
        if (persistentLevelData.savedLevel)
        {
            // A snapshot saved in a different scene is ignored, and ResetData below still clears
            // it, so a mismatched save is lost.
            if (SceneManager.GetActiveScene().name.Equals(persistentLevelData.lastLevelOpened))
            {
                RestoreState();
            }
        }
        // Runs whether or not a restore happened, so a snapshot is applied at most once.
        persistentLevelData.ResetData();

        GAStart();

        GAManager.instance.gameFlowString = SceneManager.GetActiveScene().name;
        GAManager.instance.DesignEvent(GAManager.instance.gameFlowString);

        UIManager_inGame.instance.ScoringCalculation();
        UIManager_inGame.instance.SendMessage("UpdateInterface");
    }
    #endregion

    #region Level Management
    void OnEnable()
    {
        BunnyBank.onBunnyAddEvent += UpdateBunnyCountUI;
    }

    void OnDisable()
    {
        BunnyBank.onBunnyAddEvent -= UpdateBunnyCountUI;
    }

    #region Saved Data
	/// <summary>
	/// Looks the container up by name rather than by type. The first GameState creates it from the
	/// template and marks it DontDestroyOnLoad, so every later level finds the same object.
	/// </summary>
	void CheckForLevelData()
    {
        GameObject levelDataContainer = GameObject.Find("PersistentLevelData");
        if (levelDataContainer == null)
        {
            levelDataContainer = Instantiate(persistentLevelDataTemplate).gameObject;
            levelDataContainer.name = "PersistentLevelData";
            DontDestroyOnLoad(levelDataContainer);
        }
        persistentLevelData = levelDataContainer.GetComponent<PersistentLevelData>();
    }
    #endregion

    #region Portal Save
	/// <summary>
	/// Saves first so the snapshot holds the counts as they were on touching the portal.
	/// </summary>
	void OnTouchPortal(){
		SaveLevelState ();
        isPaused = true;
	}

	//PERSISTENT DATA ++++++++++++++++++++++++++++
	public void SaveLevelState() {

        //LEVEL DEFAULT
		persistentLevelData.savedLevel = true;
		// RestoreState only happens in the scene whose name is recorded here.
		persistentLevelData.lastLevelOpened = SceneManager.GetActiveScene().name;
		persistentLevelData.savedBunnies = savedBunnies;
		persistentLevelData.lostBunnies = lostBunnies;
		// Spawner counts are copied too, though RestoreState rebuilds availability from saved and
		// lost counts instead.
		persistentLevelData.spawnedBunnies = levelSpawner.spawnedObjects;
		persistentLevelData.totalObjects = levelSpawner.bunniesAvailable;
        // Collapses the animal count to a flag, so two freed animals restore as one.
        persistentLevelData.freedAnimals = AnimalsCount > 0 ? true : false;
        persistentLevelData.gotKey = gotKey;
        persistentLevelData.spawnedWalls = spawnedWalls;
        persistentLevelData.bunnyKillers = bunnyKillers;


        // Each RingMasterEvents flag is only ever set true here, never cleared. Any one event
        // object that has done an effect is enough to mark it for replay.
        GameObject[] eventObjects = GameObject.FindGameObjectsWithTag("RMEvents");
        foreach (GameObject aEvent in eventObjects)
        {
            RingMasterEvents myRingMasterEvents = aEvent.GetComponent<RingMasterEvents>();
            if (myRingMasterEvents.hatSwitchDone)
            {
                persistentLevelData.hatsSwitched = true;
            }
            if (myRingMasterEvents.screenFlipDone)
            {
                persistentLevelData.screenFlipped = true;
            }
            if (myRingMasterEvents.hiddenDangerShown)
            {
                persistentLevelData.dangerShown = true;

            }
            if (myRingMasterEvents.invertScreenDone)
            {
                persistentLevelData.invertedScreen = true;

            }
            if (myRingMasterEvents.hatGoalCagedDone)
            {
                // The cage is looked up by the object name "HatCage". goalCageTriggered records
                // that the event ran, and isGoalCaged records whether the cage is still closed.
                HatGoalCage myCage = GameObject.Find("HatCage").GetComponent<HatGoalCage>();
                persistentLevelData.goalCageTriggered = true;
                if (myCage.isCageOn)
                {
                    persistentLevelData.isGoalCaged = true;

                }
            }
        }
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the yield lets the treats disappear before
    /// every target sequence entry is registered and caught as if collected.
    /// </summary>
    IEnumerator MakeSequenceComplete() {
        foreach (GameObject treat in TreatsInScene)
        {
            Destroy(treat);
        }
        yield return null;
        PickupManager.Instance.isComingBackFromPortal = true;
		for (int i = 0; i < PickupManager.Instance.targetSequence.Length; i++) {
			PickupManager.Instance.RegisterPickupCaught (PickupManager.Instance.targetSequence[i]);
			PickupManager.Instance.CatchPickup (PickupManager.Instance.targetSequence[i]);
		}
	    // Sent to every component on this GameObject after the sequence has been replayed.
	    SendMessage ("OnReturnFromMinigame");
	}
    #endregion


    #region Bunny Counter
    void OnWallSpawn()
    {
        spawnedWalls++;
    }

    /// <summary>
    /// Subscribed to BunnyBank.onBunnyAddEvent in OnEnable and removed in OnDisable, so bank
    /// changes reach the spawner only while this component is active. The enabled check also covers
    /// direct calls.
    /// </summary>
    public void UpdateBunnyCountUI()
    {
        if (isPlatformer)
            return;

        if(enabled)
        levelSpawner.updateBunnyBankCount(false);
    }

    /// <summary>
    /// Adds one animal per call and refreshes the in-game interface.
    /// </summary>
    void CaughtAnimals(){
        AnimalsCount++;
        UIManager_inGame.instance.SendMessage ("UpdateInterface");
    }

	/// <summary>
	/// Reloads the current scene by build index. The persistent data object survives the reload,
	/// but its snapshot is cleared in Start unless SaveLevelState wrote a new one.
	/// </summary>
	public void ReloadLevel() {
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);	
	}

    void RestoreState()
    {
        // StartCoroutine only runs the coroutine up to its first yield here, so the treats are
        // destroyed now and the sequence replay happens a frame later.
        attemptedSecretLevel = true;
        StartCoroutine(MakeSequenceComplete());
        savedBunnies = persistentLevelData.savedBunnies;
        lostBunnies = persistentLevelData.lostBunnies;

        // Application.loadedLevel is the scene's build index, so resuming marks this level's
        // tutorial as done.
        ObscuredPrefs.SetInt("tutorial_complete_" + Application.loadedLevel, 1);
        spawnedWalls = persistentLevelData.spawnedWalls;
        bunnyKillers = persistentLevelData.bunnyKillers;
        // Bunnies already saved or lost are taken off the spawner's pool. For example, 20
        // available with 5 saved and 3 lost leaves 12.
        int bunnyAvailable = levelSpawner.bunniesAvailable - (savedBunnies + lostBunnies);
        levelSpawner.bunniesAvailable = bunnyAvailable;

        gotKey = persistentLevelData.gotKey;
        if (gotKey)
        {
            GameObject[] keys = GameObject.FindGameObjectsWithTag("Key");
            for (int k = 0; k < keys.Length; k++)
            {
                Destroy(keys[k]);
            }
        }
        if (hasAnimals)
        {
            // freedAnimals is a flag, so at most the first caged animal found in Start is
            // destroyed.
            AnimalsCount = persistentLevelData.freedAnimals ? 1 : 0;
            if (AnimalsCount > 0)
            {
                for (int k = 0; k < AnimalsCount; k++)
                {
                    Destroy(CagedAnimalsInScene[k]);
                }
            }
        }

        // The level name display is optional; when one exists it is told not to show on return.
        LevelNameDisplay levelName = FindObjectOfType(typeof(LevelNameDisplay)) as LevelNameDisplay; //Where is the manager of the Pickups(The one that keeps the count of pickups caught and displays in the menu etc)
        if (levelName != null)
        {
            levelName.SendMessage("DontShowLevelDisplay");
        }
        if (isTutorialLevel)
        {
            myTutorialLevel.SetActive(false);
        }
        // Each saved effect is replayed by sending its execute message to the event objects whose
        // type flag matches. The tag search is repeated for each effect.
        if (persistentLevelData.hatsSwitched)
        {
            GameObject[] eventObjects = GameObject.FindGameObjectsWithTag("RMEvents");
            foreach (GameObject aEvent in eventObjects)
            {
                RingMasterEvents myRingMasterEvents = aEvent.GetComponent<RingMasterEvents>();
                if (myRingMasterEvents.isHatsSwitch)
                {
                    aEvent.SendMessage("ExecuteHatsSwitch");
                }
            }
        }
        if (persistentLevelData.screenFlipped)
        {
            GameObject[] eventObjects = GameObject.FindGameObjectsWithTag("RMEvents");
            foreach (GameObject aEvent in eventObjects)
            {
                RingMasterEvents myRingMasterEvents = aEvent.GetComponent<RingMasterEvents>();
                if (myRingMasterEvents.isFlipScreen)
                {
                    aEvent.SendMessage("ExecuteFlipScreen");
                }
            }
        }
        if (persistentLevelData.invertedScreen)
        {
            GameObject[] eventObjects = GameObject.FindGameObjectsWithTag("RMEvents");
            foreach (GameObject aEvent in eventObjects)
            {
                RingMasterEvents myRingMasterEvents = aEvent.GetComponent<RingMasterEvents>();
                if (myRingMasterEvents.isInvertScreen)
                {
                    aEvent.SendMessage("ExecuteInvertScreen");
                }
            }
        }
        if (persistentLevelData.dangerShown)
        {
            GameObject[] eventObjects = GameObject.FindGameObjectsWithTag("RMEvents");
            foreach (GameObject aEvent in eventObjects)
            {
                RingMasterEvents myRingMasterEvents = aEvent.GetComponent<RingMasterEvents>();
                if (myRingMasterEvents.isHiddenDanger)
                {
                    aEvent.SendMessage("ExecuteShowHiddenDanger");
                }
            }
        }
        if (persistentLevelData.isGoalCaged)
        {
            GameObject[] eventObjects = GameObject.FindGameObjectsWithTag("RMEvents");
            foreach (GameObject aEvent in eventObjects)
            {
                RingMasterEvents myRingMasterEvents = aEvent.GetComponent<RingMasterEvents>();
                if (myRingMasterEvents.isHatGoalCaged)
                {
                    aEvent.SendMessage("ExecuteGoalCage");
                }
            }
        }
        // Only marks the cage event as done so it won't fire again; the cage itself is closed by
        // the isGoalCaged branch above.
        if (persistentLevelData.goalCageTriggered)
        {
            GameObject[] eventObjects = GameObject.FindGameObjectsWithTag("RMEvents");
            foreach (GameObject aEvent in eventObjects)
            {
                RingMasterEvents myRingMasterEvents = aEvent.GetComponent<RingMasterEvents>();
                if (myRingMasterEvents.isHatGoalCaged)
                {
                    myRingMasterEvents.hatGoalCagedDone = true;
                }
            }
        }
    }



    /// <summary>
    /// The average stored score for the first world. Indices 1 to the world size are read, and the
    /// sum is divided by the world size. For example, values summing to 450 with a size of 10 give
    /// 450*100/(10*100) = 45.
    /// </summary>
    float GetCircusScores()
    {
        float totalScore = 0;

        int amountOfLevels = WorldLevelManager.WhatsWorldLevelSize(0);

        // Index 0 of playerPrefsLevelStrings is never read; level numbering starts at 1.
        for (int i = 1; i <= amountOfLevels; i++)
        {
            totalScore = totalScore + ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[i]);

        }
        // With a world size of 0 this is 0/0 in float, which gives NaN rather than an exception.
        totalScore = totalScore * 100f / (amountOfLevels * 100);

        return totalScore;
    }

    /// <summary>
    /// The range starts after the first world and ends at the combined size of worlds 0 and 1, and
    /// the sum is divided by the size of world 1. For example, sizes 10 and 12 read indices 11..22
    /// and divide by 12.
    /// </summary>
    float GetCityScores()
    {
        float totalScore = 0;
        int firstLevel = 0;
        // Starts right after the last index of world 0, so with sizes 10 and 12 the loop reads 11
        // through 22.
        firstLevel = WorldLevelManager.WhatsWorldLevelSize(0) + 1;
        int amountOfLevels = 0;
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(0);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(1);

        for (int i = firstLevel; i <= amountOfLevels; i++)
        {
            totalScore = totalScore + ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[i]);
        }
        totalScore = totalScore * 100f / (WorldLevelManager.WhatsWorldLevelSize(1) * 100);
        return totalScore;
    }

    /// <summary>
    /// The range runs from after worlds 0 and 1 up to the combined size of worlds 0 to 2, and the
    /// sum is divided by the size of world 2.
    /// </summary>
    float GetForestScores()
    {
        float totalScore = 0;
        int firstLevel = 0;
        firstLevel += WorldLevelManager.WhatsWorldLevelSize(0);
        // With sizes 10, 12 and 8 the range is 23 through 30, divided by 8.
        firstLevel += WorldLevelManager.WhatsWorldLevelSize(1) + 1;
        int amountOfLevels = 0;
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(0);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(1);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(2);
        for (int i = firstLevel; i <= amountOfLevels; i++)
        {
            totalScore = totalScore + ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[i]);
        }
        totalScore = totalScore * 100f / (WorldLevelManager.WhatsWorldLevelSize(2) * 100);
        return totalScore;
    }

    /// <summary>
    /// The range runs from after worlds 0 to 2 up to the combined size of worlds 0 to 3, and the
    /// sum is divided by the size of world 3.
    /// </summary>
    float GetHappyFarmScores()
    {
        float totalScore = 0;
        int firstLevel = 0;
        firstLevel += WorldLevelManager.WhatsWorldLevelSize(0);
        firstLevel += WorldLevelManager.WhatsWorldLevelSize(1);
        // Worlds 0 to 2 are skipped first; the range ends at the combined size of all four worlds.
        firstLevel += WorldLevelManager.WhatsWorldLevelSize(2) + 1;

        int amountOfLevels = 0;
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(0);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(1);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(2);
        amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(3);
        for (int i = firstLevel; i <= amountOfLevels; i++)
        {
            totalScore = totalScore + ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[i]);
        }
        totalScore = totalScore * 100f / (WorldLevelManager.WhatsWorldLevelSize(3) * 100);
        return totalScore;
    }


    /// <summary>
    /// Chooses the averaging method and label by world index 0 to 3. Any other index leaves the
    /// score at 0 and the label "default".
    /// </summary>
    public void RegisterWorldScore(int worldIndex)
    {
        float scoreToStore = 0;
        string scoreString = "default";
        switch (worldIndex)
        {
            case 0:
                scoreToStore = GetCircusScores();
                scoreString = "circus";
                break;
            case 1:
                scoreToStore = GetCityScores();
                scoreString = "city";
                break;
            case 2:
                scoreToStore = GetForestScores();
                scoreString = "forest";
                break;
            case 3:
                scoreToStore = GetHappyFarmScores();
                scoreString = "happyFarm";
                break;
        }
    }
	#endregion



	#region OnBunnyEvent
	/// <summary>
	/// Adds without a lower or upper bound. OnBunniesSpawned goes to components on this GameObject,
	/// and none is required to receive it.
	/// </summary>
	public void AddBunny(int numBunnies) {
		onScreenBunnies = onScreenBunnies + numBunnies;

        gameObject.SendMessage("OnBunniesSpawned", SendMessageOptions.DontRequireReceiver);
        UIManager_inGame.instance.SendMessage ("UpdateInterface");
    }

	/// <summary>
	/// CheckVictory runs before the counters and messages below. The global toll grows by 1 per
	/// call, not by numBunnies, so SaveBunnies(3) adds 3 to savedBunnies but 1 to BUNNYSAVEDTOLL.
	/// </summary>
	public void SaveBunnies(int numBunnies){
		if (levelComplete || levelLost) { return; }
		savedBunnies = savedBunnies + numBunnies;
		onScreenBunnies = onScreenBunnies - numBunnies;
		CheckVictory ();
        int tempBunnySavedToll= ObscuredPrefs.GetInt("BUNNYSAVEDTOLL", 0);
        tempBunnySavedToll++;
        ObscuredPrefs.SetInt("BUNNYSAVEDTOLL", tempBunnySavedToll);
        gameObject.SendMessage ("OnBunniesSaved", SendMessageOptions.DontRequireReceiver);
        UIManager_inGame.instance.SendMessage ("UpdateInterface");

        // Expects a BunnyHatHead in the scene; the result is used without a null check.
        BunnyHatHead myBunnyHatHead = FindObjectOfType(typeof(BunnyHatHead)) as BunnyHatHead;
        myBunnyHatHead.SendMessage("StartHeadAnimation");
    }

    /// <summary>
    /// The guard checks levelComplete and levelLost only on entry. When CheckLoss ends the level,
    /// the rest of this call still runs: the bank is reduced, the flash plays and the lost counter
    /// updates.
    /// </summary>
    public void LoseBunnies(int numBunnies)
    {
        if (levelComplete || levelLost) { return; }
        if (!isPlatformer)
        {
            lostBunnies = lostBunnies + numBunnies;
            if (levelSpawner != null)
            {
                levelSpawner.BunnyGone();
            }
            onScreenBunnies = onScreenBunnies - numBunnies;  //Updating the current bunnies on the screen
            CheckLoss();  //Checking if player has lost the level given the current number of bunnies saved.
            // Like the saved toll, this grows by 1 per call whatever numBunnies is.
            int tempBunnyLostToll  = ObscuredPrefs.GetInt("BUNNYLOSTTOLL", 0);
            tempBunnyLostToll++;
            ObscuredPrefs.SetInt("BUNNYLOSTTOLL", tempBunnyLostToll);
            BunnyBank.ReduceToBunniesBank(numBunnies);
            levelSpawner.updateBunnyBankCount(true);
            UIManager_inGame.instance.lostBunnyFlash.SendMessage("StartEffect");
            UIManager_inGame.instance.SendMessage("UpdateInterface");

            gameObject.SendMessage("OnBunniesLost", SendMessageOptions.DontRequireReceiver);
            BunnyHatHead myBunnyHatHead = FindObjectOfType(typeof(BunnyHatHead)) as BunnyHatHead;
            myBunnyHatHead.SendMessage("StartHeadAnimation");
            LostBunnyCounter myLostBunnyCounter = FindObjectOfType(typeof(LostBunnyCounter)) as LostBunnyCounter;
            myLostBunnyCounter.SendMessage("ShowLostBunniesCounter",lostBunnies);
        }
        else {
            print("I am in Platformer");
        }
    }

    /// <summary>
    /// Keeps duplicates and order. Because the snapshot stores this list itself, names added later
    /// also show up there.
    /// </summary>
    public void RegisterBunnyKiller(string objectName)
    {
        if (bunnyKillers == null)
        {
            bunnyKillers = new List<string>();
        }
        bunnyKillers.Add(objectName);
    }

    /// <summary>
    /// Runs when invokeLevelCOmplete sends OnLevelComplete to this GameObject.
    /// </summary>
    void OnLevelComplete()
    {
        GAComplete();
    }

    /// <summary>
    /// Runs when CheckLoss sends OnLevelLost to this GameObject.
    /// </summary>
    void OnLevelLost()
    {
        GAFail();
    }

    /// <summary>
    /// Maps each entry of the current pickup sequence to its name in order. Types not listed in the
    /// switch add nothing.
    /// </summary>
    private void generateAnalyticsData(bool win)
    {
        List<string> treats = new List<string>();
        foreach (SequentialPickup.Type entry in PickupManager.Instance.currentSequence)
        {
            switch (entry)
            {

                case SequentialPickup.Type.BigLollipop:
                    treats.Add("BigLollipop");
                    break;
                case SequentialPickup.Type.Blackberry:
                    treats.Add("Blackberry");
                    break;
                case SequentialPickup.Type.Blueberry:
                    treats.Add("Blueberry");
                    break;
                case SequentialPickup.Type.Caramel:
                    treats.Add("Caramel");
                    break;
                case SequentialPickup.Type.Cherry:
                    treats.Add("Cherry");
                    break;
                case SequentialPickup.Type.Key:
                    treats.Add("Key");
                    break;
                case SequentialPickup.Type.Lollipop:
                    treats.Add("Lollipop");
                    break;
                case SequentialPickup.Type.PinkCandy:
                    treats.Add("PinkCandy");
                    break;
                case SequentialPickup.Type.Raspberry:
                    treats.Add("Raspberry");
                    break;
                case SequentialPickup.Type.RedCandy:
                    treats.Add("RedCandy");
                    break;
                case SequentialPickup.Type.Strawberry:
                    treats.Add("Strawberry");
                    break;
            }
        }
    }
    /// <summary>
    /// Key is the build index plus "_complete", e.g. "4_complete".
    /// </summary>
    void MarkLevelComplete() {
        ObscuredPrefs.SetInt(SceneManager.GetActiveScene().buildIndex + "_complete", 1);
    }

    void UnlockNextLevel() {
        // The two ints are added before the string is joined on, so build index 4 writes
        // "5_unlocked".
        ObscuredPrefs.SetInt(SceneManager.GetActiveScene().buildIndex + 1 + "_unlocked", 1);
    }

    /// <summary>
    /// A targetBunnies of 0 turns off the count win. A failed Goal sequence also queues completion.
    /// Each save that meets the target queues another Invoke, and the guard in invokeLevelCOmplete
    /// stops the extra runs.
    /// </summary>
    void CheckVictory()
    {
            if (targetBunnies > 0  && savedBunnies >= targetBunnies)
            {
                Invoke("invokeLevelCOmplete", winScreenDelay);
            }
        // Expects a Goal in the scene; FindObjectOfType returns null when none exists.
        if (FindObjectOfType<Goal>().sequenceHasFailed)
        {
                Invoke("invokeLevelCOmplete", winScreenDelay);
        }
    }

    /// <summary>
    /// Waits a fixed 1 second, not winScreenDelay.
    /// </summary>
    public void setPlaterformLevelEnd()
	{
        Invoke("invokeLevelCOmplete",1);

    }
	
	public void invokeLevelCOmplete()
	{
        // Saves between reaching the target and the win screen queue this again; only the first runs.
        if (levelComplete || levelLost) { return; }
        // Progress prefs are written before levelComplete is set, so they are saved even if a
        // later step in this method throws.
        MarkLevelComplete();
        UnlockNextLevel();
        levelComplete = true;
        UIManager_inGame.instance.SendMessage("UpdateInterface");
        UIManager_inGame.instance.GameFinalResult();
        // Triggers OnLevelComplete on this object, which sends the analytics completion event.
        gameObject.SendMessage("OnLevelComplete", SendMessageOptions.DontRequireReceiver);

        // Only levels without caged animals hide their "Saved" objects, a second after completion.
        if (CagedAnimalsInScene.Length == 0)
        {
            Invoke("setSavedFalse", 1);
        }
	}

    public void setSavedFalse()
    {
        // FindGameObjectsWithTag returns only active objects, so objects already hidden are
        // skipped.
        GameObject[] completeAnimals = GameObject.FindGameObjectsWithTag("Saved");
        for (int i = 0; i < completeAnimals.Length; i++)
        {
            completeAnimals[i].SetActive(false);
        }
    }

    void CheckLoss()
	{
		// Like the win check, a limit of 0 turns the check off. The level ends the moment
		// lostBunnies reaches the limit, with no delay.
		if (lostBunniesLimit > 0  && lostBunnies >= lostBunniesLimit) {
            generateAnalyticsData(false);
            levelLost = true;
			UIManager_inGame.instance.SendMessage ("UpdateInterface");
			gameObject.SendMessage ("OnLevelLost", SendMessageOptions.DontRequireReceiver);
        }
	}
    #endregion
    #endregion


    #region GameAnalytics
	/// <summary>
	/// Called once from Start, after any restore, with the episode and scene names.
	/// </summary>
	void GAStart() {
		GAManager.instance.ProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, episodeName, SceneManager.GetActiveScene().name);
	}

	void GAComplete() {
		if (UIManager_inGame.instance == null)
			return;
		
		// Sends HMpoints rounded to the nearest int as the score, calling the SDK directly rather
		// than through GAManager.
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Complete, episodeName, SceneManager.GetActiveScene().name, Mathf.RoundToInt(UIManager_inGame.instance.HMpoints));
	}

	void GAFail() {
        

		// Without an in-game UI manager no failure event is sent.
		if (UIManager_inGame.instance == null)
			return;

        GAManager.instance.ProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Fail, episodeName, SceneManager.GetActiveScene().name);
	}

    #endregion
}

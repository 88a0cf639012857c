/*
 * Handles the pause menu of a mini-game or boss scene. Pausing freezes time and drops music to a
 * quarter of the saved volume. The other buttons restore time and volume before resuming,
 * restarting, resuming a saved level or going to the levels menu. A static instance is kept as a
 * singleton, and a second copy logs an error and replaces the first. Start records this scene's
 * build index as the last level and marks it unlocked in ObscuredPrefs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIManager_PauseMenu : MonoBehaviour {
    
	private static UIManager_PauseMenu m_instance;
	public static UIManager_PauseMenu Instance
	{
		get {
			if(m_instance == null)
			{
				Debug.LogError("Attempting to access UI Manager Mini-Game Menu before it's been created.");
			}

			return m_instance;
		}
	}
	
	/// <summary>
	/// Set in Start rather than Awake, so it names the newest copy once that copy has started.
	/// </summary>
	public static UIManager_PauseMenu latestInstance;
	
    public GameObject PauseMenu;

    public string resumeGameLvl;
    public int currentLevelIndex;

    public bool isGamePaused;

    public bool isBossLevel;
    public bool isMiniGame;

    public MusicManager myMusicManager;
	
	void Awake()
	{
		if(m_instance != null){
			Debug.LogError("More than one copy of UI Manager Mini-Game Menu exists.");
		}
		
		m_instance = this;
	}

    void Start () {
        currentLevelIndex = Application.loadedLevel;
        ObscuredPrefs.SetInt("LASTLEVELINDEX", currentLevelIndex);
        // The key joins the build index and a suffix, so index 9 becomes "9_unlocked".
        ObscuredPrefs.SetInt(currentLevelIndex + "_unlocked", 1); //Unlocked Minigame

		latestInstance = this;
    }

    //GAME PAUSE BUTTON
    public void PauseGame() {
        PauseMenu.SetActive(true);

        isGamePaused = true;

        // Scaled time stops, so deltaTime-based motion halts until a button sets the scale back to
        // 1.
        Time.timeScale = 0;

        // Looked up on every pause; UnPauseGame depends on this field.
        myMusicManager = FindObjectOfType(typeof(MusicManager)) as MusicManager;

        float pauseMusicVolume = ObscuredPrefs.GetFloat("MUSICVOLUME",1);
        // A saved volume of 0.8 plays at 0.2 while paused.
        pauseMusicVolume *= 0.25f;
        myMusicManager.GetComponent<AudioSource>().volume = pauseMusicVolume;
    }

    //RESUME GAME BUTTON
    public void UnPauseGame() {
        PauseMenu.SetActive(false);

        isGamePaused = false;

        Time.timeScale = 1;

        float pauseMusicVolume = ObscuredPrefs.GetFloat("MUSICVOLUME",1);
        myMusicManager.GetComponent<AudioSource>().volume = pauseMusicVolume;
    }

    //Back to Menu Button
    public void BackToMenu() {
        LevelRecordingManager levelRecManage = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
        levelRecManage.SendMessage("OnLevelExit");

        // timeScale is global and survives scene loads, so it is reset before leaving a paused
        // scene.
        Time.timeScale = 1;

        // LoadLevel is sent to the components on this same GameObject.
        SendMessage("LoadLevel", "Scene__LevelsMenu");

        float pauseMusicVolume = ObscuredPrefs.GetFloat("MUSICVOLUME",1);
        // Looked up here too: the end panels reach the menu without a pause first.
        myMusicManager = FindObjectOfType(typeof(MusicManager)) as MusicManager;
        myMusicManager.GetComponent<AudioSource>().volume = pauseMusicVolume;
    }

    //RESTART GAME BUTTON
    public void RestartLevel() {
		if(isMiniGame){
            AdsManager.instance.Show_Static_Ads();
		}
        if(isBossLevel){
            LevelRecordingManager levelRecManage = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
            levelRecManage.SendMessage("OnLevelRestart");
        }

        Time.timeScale = 1;

        // The volume lines below still run before this method returns, using the music manager
        // found now.
        Application.LoadLevel(Application.loadedLevelName);

        float pauseMusicVolume = ObscuredPrefs.GetFloat("MUSICVOLUME",1);
        myMusicManager = FindObjectOfType(typeof(MusicManager)) as MusicManager;
        myMusicManager.GetComponent<AudioSource>().volume = pauseMusicVolume;
    }

    //RESUME GAME LEVEL BUTTON
    public void ResumeGameLvl() {
        Debug.Log("Trying to resume game level");
		if(isMiniGame){
            AdsManager.instance.Show_Static_Ads();
		}
		
        // Looked up by name each time; a persisting PersistentLevelData object decides whether a
        // saved level can be resumed.
        GameObject Player = GameObject.Find("PersistentLevelData");

        //Check if player is there then get last opened level to resume
        //Else if player not found just go to level menu by default
        if (Player == null) {
            LevelRecordingManager levelRecManage = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
            levelRecManage.SendMessage("OnLevelExit");

            SendMessage("LoadLevel", "Scene__LevelsMenu");
        } else {
            PersistentLevelData PlayerScript = Player.GetComponent<PersistentLevelData>();

            //Should Call if player returns through app
            //Resume if saved info contains last lvl
            if (PlayerScript.savedLevel) {
                Application.LoadLevel(PlayerScript.lastLevelOpened);
            } else {
                LevelRecordingManager levelRecManage = FindObjectOfType(typeof(LevelRecordingManager)) as LevelRecordingManager;
                levelRecManage.SendMessage("OnLevelExit");

                SendMessage("LoadLevel", "Scene__LevelsMenu");
            }


        }
    }
}

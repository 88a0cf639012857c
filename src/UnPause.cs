/*
 * Resumes play from a pause menu. There is one method for the main game, one for mini games, and
 * one that leaves the level to reload a saved level or return to the levels menu. Both unpause
 * methods set Time.timeScale back to 1, hide the pause menu, clear the paused flag and reapply the
 * stored music volume, which defaults to 1 when never saved.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnPause : MonoBehaviour
{

    void Start()
    {
    
    }

    void Update()
    {

    }
    public void UnPauseGame()
    {
        // The tutorial canvas is reactivated only when one is assigned.
        if (UIManager_inGame.instance.myTutorialCanvas)
        {
            UIManager_inGame.instance.myTutorialCanvas.SetActive(true);
        }
        
        float musicVolume = ObscuredPrefs.GetFloat("MUSICVOLUME", 1);
        UIManager_inGame.instance.myMusicManage.GetComponent<AudioSource>().volume = musicVolume;
        UIManager_inGame.instance.PauseMenu.SetActive(false);
        Time.timeScale = 1;
        GameState.Instance.isPaused = false;
    }
    public void UnPauseMiniGame()
    {

        UIManager_PauseMenu.Instance.PauseMenu.SetActive(false);
        UIManager_PauseMenu.Instance.isGamePaused = false;
        Time.timeScale = 1;
        float musicVolume = ObscuredPrefs.GetFloat("MUSICVOLUME", 1);
        UIManager_PauseMenu.Instance.myMusicManager.GetComponent<AudioSource>().volume = musicVolume;
    }
    public void ResumeGameLvl()
    {
        Debug.Log("Trying to resume game level");
       
      
        // Static ads are shown only when leaving from a mini game.
        if (UIManager_PauseMenu.Instance.isMiniGame)
        {
            AdsManager.instance.Show_Static_Ads();
        }
        GameObject levelDataManager = GameObject.Find("PersistentLevelData");

        // With no PersistentLevelData object, or one holding no saved level, the recording manager
        // gets OnLevelExit before the menu loads. SendMessage("LoadLevel") needs a component on
        // this same GameObject with that method.
        if (levelDataManager == null)
        {
            ((LevelRecordingManager)FindObjectOfType(typeof(LevelRecordingManager))).SendMessage("OnLevelExit");
            SendMessage("LoadLevel", "Scene__LevelsMenu");
           
        }
        else {


            PersistentLevelData levelData = levelDataManager.GetComponent<PersistentLevelData>();
            if (levelData.savedLevel)
            {
                // A saved level is reloaded directly, without sending OnLevelExit.
                Application.LoadLevel(levelData.lastLevelOpened);
            }
            else
            {
                
                ((LevelRecordingManager)FindObjectOfType(typeof(LevelRecordingManager))).SendMessage("OnLevelExit");

                SendMessage("LoadLevel", "Scene__LevelsMenu");

            }

        }

    }
}

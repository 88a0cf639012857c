/*
 * Win and Lose arrive as messages and end a boss level. Both pause the SequenceGameController,
 * show and animate their panel, and play their music only when the saved SOUNDVOLUME is above
 * zero. Win also saves a score of 100 under the key listed for the scene's build index, passes 100
 * to the LevelRecordingManager, and asks the SocialAchievementSystem to update score achievements.
 * For build indexes 13, 28, 45 and 64 it also unlocks a boss achievement. Collaborators are found
 * with FindObjectOfType, so each must be in the scene.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;

public class HandleLevelEnd : MonoBehaviour
{
    public GameObject winPanel;
    public GameObject losePanel;
    public AudioClip winMusic;
    public AudioClip loseMusic;

    /// <summary>
    /// Strings for the player pref stuff
    /// </summary>
	public int currentLevelIndex;
    /// <summary>
    /// Win replaces currentLevelIndex with the loaded scene's build index before it uses the value.
    /// </summary>
    public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;

    void Win()
    {
        Debug.Log("Win");
        SequenceGameController sequenceGameController = ((SequenceGameController)FindObjectOfType(typeof(SequenceGameController)));
        sequenceGameController.paused = true;
        winPanel.SetActive(true);
        winPanel.GetComponent<Animation>().Play("anim_WinScreenBoss");
        winPanel.SendMessage("StartFadeEffect");

        // The clip is assigned even when the volume is zero; only Play is skipped.
        GetComponent<AudioSource>().clip = winMusic;
        if (ObscuredPrefs.GetFloat("SOUNDVOLUME", 1) > 0)
        {
            GetComponent<AudioSource>().Play();
        }

        //Player prefs updates for boss levels score
        currentLevelIndex = Application.loadedLevel;
        // The build index selects the key, so playerPrefsLevelStrings needs an entry at each boss
        // scene's index. For example, build index 13 reads element 13.
        ObscuredPrefs.SetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[currentLevelIndex], 100);


        //Record data for level.
        LevelRecordingManager _lvlRcing = ((LevelRecordingManager)FindObjectOfType(typeof(LevelRecordingManager)));
        _lvlRcing.levelScore = 100;
        _lvlRcing.SendMessage("OnLevelComplete");


        SocialAchievementSystem _mySocialCommunicator = ((SocialAchievementSystem)FindObjectOfType(typeof(SocialAchievementSystem)));
        _mySocialCommunicator.SendMessage("UpdateOverAllGameScoreAchievemnts");
        //-----------Achievements unlock for boss levels-------
        // Win the boss 1;
        if (currentLevelIndex == 13)
        {
            _mySocialCommunicator.SendMessage("UnlockFinishBossLevel01Achievement");
        }
        // Win the boss 2;
        if (currentLevelIndex == 28)
        {
            _mySocialCommunicator.SendMessage("UnlockFinishBossLevel02Achievement");
        }
        // Win the boss 3;
        if (currentLevelIndex == 45)
        {
            _mySocialCommunicator.SendMessage("UnlockFinishBossLevel03Achievement");
        }

        // Win the boss 4;
        if (currentLevelIndex == 64)
        {
            _mySocialCommunicator.SendMessage("UnlockFinishBossLevel04Achievement");
        }
    }

    void Lose()
    {
        Debug.Log("Lose");
        SequenceGameController sequenceGameController = ((SequenceGameController)FindObjectOfType(typeof(SequenceGameController)));
        sequenceGameController.paused = true;
        losePanel.SetActive(true);
        // The lose panel plays the same clip name as the win panel, so its Animation must hold a
        // clip by that name.
        losePanel.GetComponent<Animation>().Play("anim_WinScreenBoss");
        losePanel.SendMessage("StartFadeEffect");
        GetComponent<AudioSource>().clip = loseMusic;
        if (ObscuredPrefs.GetFloat("SOUNDVOLUME", 1) > 0)
        {
            GetComponent<AudioSource>().Play();
        }
    }
}

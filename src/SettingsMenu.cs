/*
 * Drives the settings, credits and about panels of a menu, stores music and sound on/off in
 * ObscuredPrefs, and handles the language, reset, unlock and store actions. Each toggle plays a
 * panel animation and starts WaitForMenu, whose isMenuMoving flag blocks further toggles for one
 * second. Start loads the two volume fields, the Change methods flip them and UpdateSettingData
 * writes them back. Music is reached through myMusicManager, which is looked up when a panel
 * opens. Language and unlock actions write their key and then reload a scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;


public class SettingsMenu : MonoBehaviour {
    public string mainMenu;
    public bool isSettingMenuUp = false;
    /// <summary>
    /// Shared by ToggleCreditsMenu and ToggleAboutUsMenu, so while either panel is out, calling
    /// either toggle takes its closing branch.
    /// </summary>
    public bool isSettingMenuLeft = false;
    /// <summary>
    /// WaitForMenu sets this for one second; while it is true, every toggle ignores the call.
    /// </summary>
    public bool isMenuMoving = false;
    public GameObject[ ] txtBossLevelToggle;
    /// <summary>
    /// Each is 1 (on) or 0 (muted) after a Change call; Start loads them with 1 as the default.
    /// </summary>
    public float musicVolume;
    public float soundVolume;
    public MusicManager myMusicManager;
    public AudioClip soundTest;
    public GameObject panelSettings;
    public GameObject panelStatsBox;
    public bool isStartMenu;
    public int currentLevelIndex;
    public GameObject LockSound;
    public GameObject LockMusic;
    public GameObject backGroundShade;

    void Start() {
        musicVolume = ObscuredPrefs.GetFloat("MUSICVOLUME", 1);
        soundVolume = ObscuredPrefs.GetFloat("SOUNDVOLUME", 1);

        // Only a stored 0 shows a lock icon; nonzero values leave the icons as they are.
        if (musicVolume == 0) {
            LockMusic.SetActive(true);
        }
        if (soundVolume == 0) {
            LockSound.SetActive(true);
        }
        // Kept so the language methods can reload this same scene by build index.
        currentLevelIndex = Application.loadedLevel;
    }

    public void ToggleSettingsMenu() {
        if (!isSettingMenuUp && !isMenuMoving) {
            //open the menu
            SettingPanelUp();
            isSettingMenuUp = true;
            // StartCoroutine runs WaitForMenu up to its first yield at once, so isMenuMoving is
            // already true when this method returns.
            StartCoroutine(WaitForMenu());
            // ChangeMusicVolume uses this reference, so the panel must have been opened, or the
            // field set in the Inspector, before music is toggled.
            myMusicManager = (MusicManager)FindObjectOfType(typeof(MusicManager));
        } else if (isSettingMenuUp && !isMenuMoving) {
            // Writes both volumes to ObscuredPrefs on close, before the panel animates down.
            UpdateSettingData();
            //close the menu
            SettingPanelDown();
            isSettingMenuUp = false;
            StartCoroutine(WaitForMenu());
        }
    }

    public void ToggleCreditsMenu() {
        if (!isSettingMenuLeft && !isMenuMoving) {
            //open the menu
            SettingPanelLeft();
            isSettingMenuLeft = true;
            StartCoroutine(WaitForMenu());
            myMusicManager = (MusicManager)FindObjectOfType(typeof(MusicManager));
        } else if (isSettingMenuLeft && !isMenuMoving) {
            //close the menu
            SettingPanelRight();
            isSettingMenuLeft = false;
            StartCoroutine(WaitForMenu());
        }
    }

    public void ToggleAboutUsMenu() {
        if (!isSettingMenuLeft && !isMenuMoving) {
            //open the menu
            SettingPanelLeftLeft();
            isSettingMenuLeft = true;
            StartCoroutine(WaitForMenu());
            myMusicManager = (MusicManager)FindObjectOfType(typeof(MusicManager));
        } else if (isSettingMenuLeft && !isMenuMoving) {
            //close the menu
            SettingPanelRightRight();
            isSettingMenuLeft = false;
            StartCoroutine(WaitForMenu());
        }
    }

    void SettingPanelUp() {
        GetComponent<Animation>().Play("anim_SettingsPanelGoingUp");
        // The shade is stretched to a y scale of 5 before its FadeIn starts; SettingPanelDown only
        // fades it out and leaves the scale as it is.
        backGroundShade.transform.localScale = new Vector3(1.0f, 5, 1.0f);
        backGroundShade.GetComponent<FadeIn>().TriggerEffect();
        if (!isStartMenu) {
            panelStatsBox.GetComponent<Animation>().Play("anim_LevelMenuRibbonGoingUp");
        }
    }

    void SettingPanelDown() {
        GetComponent<Animation>().Play("anim_SettingsPanelGoingDown");
        backGroundShade.GetComponent<FadeOut>().TriggerEffect();
        if (!isStartMenu) {
            panelStatsBox.GetComponent<Animation>().Play("anim_LevelMenuRibbonGoingDown");
        }
    }

    void SettingPanelLeft() {
        panelSettings.GetComponent<Animation>().Play("anim_SettingsPanelGoingLeft_01");
    }

    void SettingPanelRight() {
        panelSettings.GetComponent<Animation>().Play("anim_SettingsPanelGoingRight_01");
    }

    void SettingPanelLeftLeft() {
        panelSettings.GetComponent<Animation>().Play("anim_SettingsPanelGoingLeft_02");
    }

    void SettingPanelRightRight() {
        panelSettings.GetComponent<Animation>().Play("anim_SettingsPanelGoingRight_02");
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so with Time.timeScale below 1 the lock lasts longer than
    /// one real second.
    /// </summary>
    IEnumerator WaitForMenu() {
        isMenuMoving = true;
        //waiting for 1 second
        yield return new WaitForSeconds(1.0f);

        isMenuMoving = false;
    }

    public void ResetAllPlayerPrefsData() {
		// Clears every ObscuredPrefs key, volumes and language included, then restarts from the
		// intro scene by name.
		ObscuredPrefs.DeleteAll ();
        Application.LoadLevel("Scene__LogoIntro");
    }

    public void ChangeMusicVolume() {
        // The toggle follows the stored value (1 when unset, as Start reads it), not the field: a
        // stored 0 turns music on at volume 1, and anything else mutes it.
        if (ObscuredPrefs.GetFloat("MUSICVOLUME", 1f) == 0f) {
            musicVolume = 1f;
            LockMusic.SetActive(false);
            myMusicManager.GetComponent<AudioSource>().volume = 1;
        } else {
            musicVolume = 0f;
            LockMusic.SetActive(true);
            myMusicManager.GetComponent<AudioSource>().volume = 0;
        }
        // The next toggle reads the stored value, so without this write each press would flip the
        // same way.
        UpdateSettingData();
    }

    public void ChangeSoundVolume() {
        if (ObscuredPrefs.GetFloat("SOUNDVOLUME", 1f) == 0f) {
            soundVolume = 1f;
            LockSound.SetActive(false);
        }
        else {
            soundVolume = 0f;
            LockSound.SetActive(true);

        }
        // Plays at the new soundVolume, so after muting, the test clip plays at volume 0.
        PlayTestSound();
        UpdateSettingData();
    }

    public void PlayTestSound() {
        GetComponent<AudioSource>().clip = soundTest;
        GetComponent<AudioSource>().volume = soundVolume;
        GetComponent<AudioSource>().Play();
    }

    void UpdateSettingData() {
        ObscuredPrefs.SetFloat("MUSICVOLUME", musicVolume);
        ObscuredPrefs.SetFloat("SOUNDVOLUME", soundVolume);
    }

    public void SwitchLanguageToArabic() {
        ObscuredPrefs.SetString("GameLanguage", "Arabic");
        // Reloads the scene index saved in Start, so the scene is built again after the key
        // changes.
        Application.LoadLevel(currentLevelIndex);
    }

    public void SwitchLanguageToEnglish() {
        ObscuredPrefs.SetString("GameLanguage", "English");
        Application.LoadLevel(currentLevelIndex);
    }

	public void SwitchLanguageToGerman() {
		ObscuredPrefs.SetString("GameLanguage", "German");
		Application.LoadLevel(currentLevelIndex);
	}
	
	public void SwitchLanguageToPortuguese() {
		ObscuredPrefs.SetString("GameLanguage", "Portuguese");
		Application.LoadLevel(currentLevelIndex);
	}

    public void VisitCompanyWesbite() {
        Application.OpenURL(GameInfoData.gameWesbite);
    }

    public void VisitFb() {
        Application.OpenURL(GameInfoData.FbLink);
    }

    public void VisitTwitter() {
        Application.OpenURL(GameInfoData.TwitterLink);
    }

    public void showIapScreen() {
        // The popup is fetched first. ToggleSettingsMenu then closes the settings panel only if it
        // is up and not moving, and the IAP panel is shown either way.
        RewardPanel rewardPanel = GameManager.instance.lifeManager.showIAPPopup();
        ToggleSettingsMenu();
        rewardPanel.IapPanel.SetActive(true);
    }

    public void UnlockLevels() {
        int totalLevels = 0;
        // Sums five worlds, 0 to 4; for sizes 10, 10, 10, 10 and 5, the loop sets keys 1_unlocked
        // to 45_unlocked to 1.
        totalLevels += WorldLevelManager.WhatsWorldLevelSize(0);
        totalLevels += WorldLevelManager.WhatsWorldLevelSize(1);
        totalLevels += WorldLevelManager.WhatsWorldLevelSize(2);
        totalLevels += WorldLevelManager.WhatsWorldLevelSize(3);
        totalLevels += WorldLevelManager.WhatsWorldLevelSize(4);
        
        for (int i = 1; i <= totalLevels; i++)
        {
            ObscuredPrefs.SetInt(i + "_unlocked", 1);
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    public void SetStorySetting() {
        // Both story flags are written before the scene change. If the panel is up and not moving,
        // ToggleSettingsMenu closes it and saves the volumes.
        ObscuredPrefs.SetInt("FIRSTTIMESTORY", 0);
        ObscuredPrefs.SetInt("STORYPLAYONLY", 1);
        ToggleSettingsMenu();
        SceneManager.LoadScene(0);
    }
}

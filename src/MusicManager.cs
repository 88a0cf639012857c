/*
 * Keeps one music player alive across scene loads and picks its clip from the loaded scene's name,
 * or else from the world number that WorldLevelManager gives for the scene index. Start and
 * OnLevelWasLoaded both record the scene and then call PlayLevelMusic. The first clip change plays
 * at once, and later changes cross-fade through FadeMusic. The saved "MUSICVOLUME" preference sets
 * the AudioSource volume at start and again after each fade.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class MusicManager : MonoBehaviour
{
	public int currentLevelIndex;
	public string currentLevelName;

	public AudioClip myMenuMusic;
	public AudioClip myMiniGamesMusic;
	public AudioClip myCircusMusic;
	public AudioClip myCityMusic;
	public AudioClip myForestMusic;
	public AudioClip myHappyFarmMusic;
	public AudioClip myLogoIntroMusic;
	public AudioClip myStartMenuMusic;
	public AudioClip myBossLvlMusic;
	public AudioClip myEndingCutsceneMusic01;
	public AudioClip myEndingCutsceneMusic02;
	public AudioClip myEndingCutsceneMusic03;
	public AudioClip myEndCreditsMusic;


	public bool isDefaultMusic;
	public int currentWorldMusicNumber;

	/// <summary>
	/// Stays false until the first clip change, which plays immediately; every later change goes
	/// through FadeMusic.
	/// </summary>
	public bool isFirstMusic;

	public float musicVolume;

	public int isFirstTimePlaying;

	// Use this for initialization
	void Awake () {
		// The AudioSource survives scene changes, so the current clip keeps playing across them.
		DontDestroyOnLoad( gameObject );
	}
	void Start () 
	{
		CheckMusicVolume ();

		currentLevelIndex = Application.loadedLevel;
		currentLevelName = Application.loadedLevelName;

		if (!isDefaultMusic) {
			PlayLevelMusic ();
		}

		if (isDefaultMusic) 
		{
			GetComponent<AudioSource>().clip = myCircusMusic;
			GetComponent<AudioSource>().Play ();

		}

	}

	void CheckMusicVolume()
	{
		// Defaults to full volume (1) when the preference was never saved.
		musicVolume = ObscuredPrefs.GetFloat ("MUSICVOLUME", 1);
		GetComponent<AudioSource> ().volume = musicVolume;
	}
	
	void OnLevelWasLoaded()
	{
		currentLevelIndex = Application.loadedLevel;
		currentLevelName = Application.loadedLevelName;

		// Keeps the current clip playing through the loading scene, so the music changes only when
		// the destination scene arrives.
		if( currentLevelName == "Scene_EmptyLoading" )
			return;

		PlayLevelMusic ();
	}

	void PlayLevelMusic()
	{
		int tempCurrentWorldMusicNumber = WorldLevelManager.WhatsCurrentWorld (currentLevelIndex);


		AudioClip temp = GetComponent<AudioSource> ().clip;
		currentWorldMusicNumber = tempCurrentWorldMusicNumber;



	

		// Named scenes are checked first and win over the world number. A scene that matches no
		// name and has a world number outside 0 to 4 keeps temp as the current clip, so nothing
		// restarts.
		if (currentLevelName == "Scene__LevelsMenu") {
			temp = myMenuMusic;
		} else if (currentLevelName == "Scene__LogoIntro") {
			temp = myLogoIntroMusic;
			// The intro clip plays first, and ChangeToStartMenuMusic swaps it directly, with no
			// fade, ten seconds later.
			StartCoroutine (ChangeToStartMenuMusic());
		} else if (currentLevelName == "Scene_EndGameResult_01") {
			temp = myHappyFarmMusic;
		} else if (currentLevelName == "Scene_EndingCutscene_01") {
			temp = myEndingCutsceneMusic01;
		} else if (currentLevelName == "Scene_EndingCutscene_02") {
			temp = myEndingCutsceneMusic02;
		} else if (currentLevelName == "Scene_EndingCutscene_03") {
			temp = myEndingCutsceneMusic03;
		} else if (currentLevelName == "Scene_EndCredits_01") {
			temp = myEndCreditsMusic;
		} else if (currentLevelName == "Scene_EnvTransition_01") {
			temp = myCircusMusic;
		} else if (currentLevelName == "Scene_EnvTransition_02") {
			temp = myCityMusic;
		} else if (currentLevelName == "Scene_EnvTransition_03") {
			temp = myForestMusic;
		} else if (currentLevelName == "Sc_BossLevel_01") {
			temp = myBossLvlMusic;
		} else if (currentLevelName == "Sc_BossLevel_02") {
			temp = myBossLvlMusic;
		} else if (currentLevelName == "Sc_BossLevel_03") {
			temp = myBossLvlMusic;
		} else if (currentLevelName == "Sc_BossLevel_04") {
			temp = myBossLvlMusic;
		}





		else if (tempCurrentWorldMusicNumber == 4) {
			temp = myMiniGamesMusic;
		} else if (tempCurrentWorldMusicNumber == 0) {
			temp = myCircusMusic;
		} else if (tempCurrentWorldMusicNumber == 1) {
			temp = myCityMusic;
		} else if (tempCurrentWorldMusicNumber == 2) {
			temp = myForestMusic;
		} else if (tempCurrentWorldMusicNumber == 3) {
			temp = myHappyFarmMusic;
		} 

		// Only a different clip restarts playback, so moving between two levels that share a clip
		// keeps the song running.
		if (temp != GetComponent<AudioSource>().clip) {
			if(!isFirstMusic)
			{
				isFirstMusic = true;
				GetComponent<AudioSource>().clip = temp;
				GetComponent<AudioSource>().Play();

			}
			else 
			{
			
				StartCoroutine(FadeMusic(temp));
			}

		}

		if (currentLevelIndex == 1 || currentLevelName == "Scene__LevelsMenu") {
			transform.localPosition = new Vector3 (0, 0, 0);
		}
		
	}

	IEnumerator FadeMusic(AudioClip nextMusic) 
	{
		
		while(GetComponent<AudioSource>().volume > 0.3f) 
		{
			// Each frame moves the volume toward 0 by the fraction Time.deltaTime. At 0.02 s per
			// frame, 1.0 becomes 0.98, then 0.9604, and drops below 0.3 after about 60 frames. A
			// volume already at or below 0.3 switches at once.
			GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0, Time.deltaTime);
			yield return 0;
		}
		// Rereads the preference so the new clip plays at the saved level rather than the faded
		// one.
		CheckMusicVolume ();
		GetComponent<AudioSource>().volume = musicVolume;
		GetComponent<AudioSource>().clip = nextMusic;
		GetComponent<AudioSource>().Play();
		

	}	
	void MusicFadeOutMusic()
	{
		StartCoroutine (FadeMusic ());
	}
	IEnumerator FadeMusic() 
	{
		while(GetComponent<AudioSource>().volume > 0.3f) 
		{
			// Same fade as above, but with no clip change and no volume restore, so the source
			// stays near 0.3.
			GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0, Time.deltaTime);
			yield return 0;
		}


		
	}	

	void LoadFirstTimePlaying(){
		isFirstTimePlaying = ObscuredPrefs.GetInt ("FIRSTTIMEPLAYING2", 0);

	}
	void SaveFirstTimePlaying(){
		ObscuredPrefs.SetInt ("FIRSTTIMEPLAYING2", 1);
	}
	void StickMusicToCamera()
	{
		LoadFirstTimePlaying ();
		// The flag is saved after the first run, so only that run parents the object to the first
		// Camera found; later runs only move it.
		if (isFirstTimePlaying == 0) {
			Camera MyMainCamera = FindObjectOfType (typeof(Camera)) as Camera;
			this.gameObject.transform.parent = MyMainCamera.transform;
			this.gameObject.transform.localPosition = new Vector3 (0.02173913f, 0.2545455f, 0);   

			SaveFirstTimePlaying ();
		}
		else
		{
			this.gameObject.transform.localPosition = new Vector3 (0f, 0f, -245.8f);  
		}

	}


	IEnumerator ChangeToStartMenuMusic() 
	{

		yield return new WaitForSeconds(10);
		
		GetComponent<AudioSource>().clip = myStartMenuMusic;
		GetComponent<AudioSource>().Play();

	}
	
	

	
}

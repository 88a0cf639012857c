/*
 * Hides the win panel at start, finding it by name if it is unassigned. OnLevelComplete clears a
 * stored flag, pauses the game, shows the panel, asks it to set its pick-up indicators and plays
 * the winning music.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NextLevelOnComplete : MonoBehaviour {

	public GameObject WinScreenObj;
	public AudioClip WinningMusic;

	void Start () {
		if(WinScreenObj == null){
			WinScreenObj = GameObject.Find("Panel_Win-J");
			WinScreenObj.SetActive(false);
		}else{
			WinScreenObj.SetActive(false);
		}
	}
	
	void OnLevelComplete() {
		ObscuredPrefs.SetBool("PIEANIMDONE", false);
		GameState.Instance.isPaused = true;
		WinScreenObj.SetActive(true);
	    WinScreenObj.SendMessage("setPickUpIndicators", SendMessageOptions.DontRequireReceiver);
		this.GetComponent<AudioSource>().clip = WinningMusic;
		this.GetComponent<AudioSource>().Play();
	}
}

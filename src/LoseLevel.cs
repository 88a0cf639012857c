/*
 * Hides the lose panel at start, finding it by name if it is unassigned. OnLevelLost then pauses
 * the game, shows the panel and plays the losing clip.
 */
using UnityEngine;

public class LoseLevel : MonoBehaviour {

	public GameObject LoseScreenObj;
	public AudioClip LosingMusic;

	void Start () {
		if(LoseScreenObj == null){
			LoseScreenObj = GameObject.Find("Panel_Lose-J");
			LoseScreenObj.SetActive(false);
		}else{
			LoseScreenObj.SetActive(false);
		}
	}

	void OnLevelLost() {
		GameState.Instance.isPaused = true;
		LoseScreenObj.SetActive(true);
		this.GetComponent<AudioSource>().clip = LosingMusic;
		this.GetComponent<AudioSource>().Play();
	}
}

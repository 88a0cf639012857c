/*
 * Plays a pickup-order tutorial animation when isLevelThree is set. Awake reads a per-scene
 * completion flag from ObscuredPrefs; if the flag is set, playback is skipped and the isLevelThree
 * flags of the three pickups are cleared. PlayAnimation pauses the game and plays the clip.
 * CompleteAnimation unpauses the game, stores the flag and calls PickUpInit on each pickup.
 */
using UnityEngine;

public class PlayOrderTutAnim : MonoBehaviour {


	public  bool shouldPlay;
	public  bool isLevelThree;
	public  Pickup pu1;
	public  Pickup pu2;
	public  Pickup pu3;
	// Use this for initialization
	void Awake () {

		shouldPlay = true;
		CheckCompletion();
	}

	void CheckCompletion(){
		int complete = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("tutorial_complete_" + Application.loadedLevel);
		Debug.Log("Complete: " + complete);
		if(complete > 0){
			shouldPlay = false;
			if(isLevelThree){
				pu1.isLevelThree = false;
				pu2.isLevelThree = false;
				pu3.isLevelThree = false;
			}
		}
	}

	public void PlayAnimation(){
		if(isLevelThree && shouldPlay){
			GameState.Instance.isPaused = true;
			GetComponent<Animation>().Play("anim_PickUpOrder");
		}
	}

	public void CompleteAnimation(){
		GameState.Instance.isPaused = false;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("tutorial_complete_" + Application.loadedLevel, 1);
		shouldPlay = false;
		pu1.PickUpInit();
		pu2.PickUpInit();
		pu3.PickUpInit();
	}
}

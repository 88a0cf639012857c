/*
 * A food button adds its number to the shared GameManager_KBH.possibles list while it is enabled
 * and removes that number when it is disabled. Pressing it sends StartPop, and releasing it passes
 * the number to CheckGivenFood. Both happen only while a round and the game are active and the
 * game is not paused.
 */
using UnityEngine;

public class Button_KBH : MonoBehaviour {

	public int myFoodNumber;
	public GameManager_KBH myGameManager;
	public UIManager_PauseMenu myUIManagerPauseMenu;
	
	// Use this for initialization
	void Start () {
		myUIManagerPauseMenu = FindObjectOfType(typeof(UIManager_PauseMenu)) as UIManager_PauseMenu;
		myGameManager = FindObjectOfType(typeof(GameManager_KBH)) as GameManager_KBH;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable () {
		GameManager_KBH.possibles.Add(myFoodNumber);
	}
	
	void OnDisable () {
		GameManager_KBH.possibles.Remove(myFoodNumber);
	}
	
	void OnMouseDown() {
		if (myGameManager.isRoundActive && !myUIManagerPauseMenu.isGamePaused && myGameManager.isGameActive) {
			SendMessage("StartPop");
		}	
	}
	
	void OnMouseUp() {
		if (myGameManager.isRoundActive && !myUIManagerPauseMenu.isGamePaused && myGameManager.isGameActive) {
			myGameManager.CheckGivenFood(myFoodNumber);
		}
	}
}

/*
 * Forwards releases on a puzzle platform to GameManager_PA with its platformValue. This happens
 * only after the first click has been taken and while the game runs unpaused.
 */
using UnityEngine;

public class Platform_PA : MonoBehaviour
{
    public int platformValue;

    public GameManager_PA myGameManager;
    public UIManager_PauseMenu myUIManagerPauseMenu;

    void Start()
    {
        myUIManagerPauseMenu = FindObjectOfType(typeof(UIManager_PauseMenu)) as UIManager_PauseMenu;
        myGameManager = FindObjectOfType(typeof(GameManager_PA)) as GameManager_PA;
    }

    void OnMouseUp()
    {
		// The first release at normal time scale only sets isFirstClick and is not checked as an
		// answer.
		if (! myGameManager.isFirstClick && Time.timeScale == 1) {
            myGameManager.isFirstClick = true;

        }
		else if (myGameManager.isGameActive && myGameManager.isFirstClick && ! myUIManagerPauseMenu.isGamePaused)
        {
            myGameManager.CheckSelectedPlatform(platformValue, gameObject);
        }
        
    }
}

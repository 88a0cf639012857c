/*
 * Makes one horn playable and clickable. PlayHorn flashes it and plays its sound during playback,
 * and a valid click does the same and then reports hornValue to GameManager_SS. Both manager
 * references are looked up in the scene at Start.
 */
using UnityEngine;

public class Horn_SS : MonoBehaviour
{
    public GameManager_SS myGameManager;
    public GameObject myHornSprite;

    public int hornValue;
    public UIManager_PauseMenu myUIManagerPauseMenu;

    // Use this for initialization
    void Start()
    {
        myUIManagerPauseMenu = FindObjectOfType(typeof(UIManager_PauseMenu)) as UIManager_PauseMenu;
        myGameManager = FindObjectOfType(typeof(GameManager_SS)) as GameManager_SS;
    }

    void OnMouseDown()
    {
        // Clicks count only while the player is repeating, the pause menu is closed and the game
        // is running.
        if (myGameManager.isRoundOn && !myUIManagerPauseMenu.isGamePaused && myGameManager.isGameActive)
        {

            // Stopping first restarts the flash when it is still playing from an earlier click.
            myHornSprite.GetComponent<Animation>().Stop("anim_Flash_01");
            myHornSprite.GetComponent<Animation>().Play("anim_Flash_01");
            GetComponent<AudioSource>().Play();
            myGameManager.CompareResults(hornValue);
        }
    }

    public void PlayHorn()
    {
        myHornSprite.GetComponent<Animation>().Play("anim_Flash_01");
        GetComponent<AudioSource>().Play();
    }

    void HideHorn()
    {
        gameObject.SetActive(false);
    }


}

/*
 * Plays the hat intro when StartHatIntro is received by message, recording whether the story is
 * due. The public Start methods each switch on one effect. GoToNextScene then loads either the
 * story scene or the levels menu through UIManager and moves the music out of the camera.
 */
using UnityEngine;

public class GameHatIntro : MonoBehaviour
{
    public UIManager myUIManager;

    public bool isFirstTime;

    public GameObject bunnyGlowEffect;
    public GameObject panelWhiteScreen;
    public GameObject bunnyOrb;

    public GameObject mainBunny;

    void StartHatIntro(bool isFTime)
    {
        myUIManager = FindObjectOfType(typeof(UIManager)) as UIManager;
        if (isFTime) { isFirstTime = true; }
        else { isFirstTime = false; }

        GetComponent<Animation>().Play("anim_GameHatIntro");
    }

    public void StartBunnyGlowEffect()
    {
        bunnyGlowEffect.SetActive(true);
    }

    public void StartPanelWhiteScreen()
    {
        panelWhiteScreen.SetActive(true);
    }

    public void StartHideMainBunny()
    {
        mainBunny.GetComponent<SpriteRenderer>().enabled = false;
    }

    public void StartBunnyOrb()
    {
        bunnyOrb.SetActive(true);
    }

    public void GoToNextScene()
    {
		// Resets Time.timeScale to normal speed so that the next scene does not start with a
		// slowed or stopped clock.
		Time.timeScale = 1;

		// When the story is due it loads the UIManager's story scene, otherwise the levels menu by name.
		if (isFirstTime) { myUIManager.SendMessage("LoadLevel", myUIManager.storylvl); }
		else { myUIManager.SendMessage("LoadLevel", "Scene__LevelsMenu"); }

		MusicSpawner msScript = FindObjectOfType(typeof(MusicSpawner)) as MusicSpawner;
		msScript.MusicMoveOutOfCamera();
    }
}

/*
 * Shows the tutorial intro panel at scene start, found by name, which needs it active at load;
 * showing and hiding both keep time at scale 1.
 */
using UnityEngine;

public class UIManager_TutorialIntro : MonoBehaviour {

    public GameObject tutorialIntro;
	// Use this for initialization
	void Start () {
        tutorialIntro = GameObject.Find("Panel_TutorialIntro");
        ShowTutorialIntro();
	}

    public void ShowTutorialIntro() {
        tutorialIntro.SetActive(true);
        Time.timeScale = 1;
    }
    public void HideTutorialIntro() {
        tutorialIntro.SetActive(false);
        Time.timeScale = 1;
    }
}

/*
 * One script shared by several buttons, which picks its action from the clicked object's name. The
 * actions are: pause and show the overlay, resume and hide it, or go to the level selector.
 */
using UnityEngine;

public class PauseGameMenu : MonoBehaviour {

	public GameObject pauseBGImage;
	public GameObject pauseTitle;
	public GameObject backtoGameText;
	public GameObject gotomenuText;

	void OnMouseDown()
	{
		if (this.gameObject.name == "menuBTN") {
			Time.timeScale = 0f;
			ToggleOnObjects ();
		}
	    if (this.gameObject.name == "txt_BacktoGame") {
			Time.timeScale = 1f;
			ToggleOffObjects ();

		}
		if (this.gameObject.name == "txt_LvlSelector") {
			// Time.timeScale is global and survives scene loads, so it is set back to 1 before
			// loading scene 7.
			Time.timeScale = 1f;
			Application.LoadLevel(7);
		}
	}

	void ToggleOnObjects()
	{
		pauseTitle.SetActive (true);
		pauseBGImage.SetActive (true);
		backtoGameText.SetActive (true);
		gotomenuText.SetActive (true);
	}
	void ToggleOffObjects()
	{
		pauseTitle.SetActive (false);
		pauseBGImage.SetActive (false);
		backtoGameText.SetActive (false);
		gotomenuText.SetActive (false);
	}
}

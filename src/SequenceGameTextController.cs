/*
 * Shows the level complete or failed overlay, with a shade behind it, when the sequence game
 * reports an outcome. When isUsingBarrelButton is set, every method here does nothing.
 */
using UnityEngine;

public class SequenceGameTextController : MonoBehaviour {

	public GameObject levelCompleteObject;
	public GameObject levelFailedObject;
	public GameObject imageShade;
	public float showTime;
	public GameObject gaObject;
	public bool isUsingBarrelButton;

	void Show(GameObject obj) {

		if(!isUsingBarrelButton)
		{
			// Remembers which overlay is showing so Hide switches off that same one.
			gaObject = obj;
			obj.SetActive(true);
			imageShade.SetActive(true);
		}

	}

	void Hide() {
		if(!isUsingBarrelButton)
		{
			imageShade.SetActive(false);
			gaObject.SetActive(false);
		}
	}

	void OnLevelComplete() {
		if(!isUsingBarrelButton)
			SendMessage("Show", levelCompleteObject);
	}

	void OnLevelFailed() {
		if(!isUsingBarrelButton)
			SendMessage("Show", levelFailedObject);
	}
}

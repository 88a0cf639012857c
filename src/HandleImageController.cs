/*
 * Shows the one handle that matches the argument and hides every other handle, so a null or
 * unlisted argument hides them all.
 */
using UnityEngine;

public class HandleImageController : MonoBehaviour {

	public GameObject[] possibleHandles;

	void ActivateHandle (GameObject handleToActivate) {
		foreach (GameObject possibleHandle in possibleHandles) {
			if (possibleHandle == handleToActivate) {
				possibleHandle.SetActive (true);
			} else {
				possibleHandle.SetActive (false);
			}
		}
	}

}

/*
 * When the inspector flag is set, clears it, copies the template and sends the copy to this
 * object's PlaceChild handlers.
 */
using UnityEngine;

public class PlaceChildOnClick : MonoBehaviour {

	public Transform objectTemplate;
	public bool placeChild;

	// Update is called once per frame
	void Update () {
		if (placeChild) {
			placeChild = false;
			Transform go = (Transform)Instantiate (objectTemplate);
			SendMessage ("PlaceChild", go.gameObject);
		}
	}
}

using UnityEngine;

/// <summary>
/// Sends Click with the world point of a mouse press; it turns itself off where multi-touch is on,
/// leaving taps to the touch version.
/// </summary>
public class ScreenClickDetect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (Input.multiTouchEnabled) {
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GameState.Instance.isPaused) {
			return;	
		}
		if (Input.GetMouseButtonDown (0)) {
			Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			SendMessage ("Click", point, SendMessageOptions.DontRequireReceiver);
		}
	}
}

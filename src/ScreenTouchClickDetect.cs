/*
 * Each frame, unless the game is paused, sends "Click" with the world point of every touch that
 * began, skipping fingers marked locked in FingerTouch.locked; no receiver is required.
 */
using UnityEngine;

public class ScreenTouchClickDetect : MonoBehaviour {

	Touch tempTouch;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (GameState.Instance.isPaused) {
			return;	
		}
		for (int i = 0; i < Input.touchCount; i++) {
			tempTouch = Input.GetTouch (i);
			
			if (tempTouch.phase == TouchPhase.Began) {
				if (!(FingerTouch.locked.ContainsKey(tempTouch.fingerId) && FingerTouch.locked[tempTouch.fingerId])) {
					SendMessage ("Click", Camera.main.ScreenToWorldPoint(tempTouch.position), SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}

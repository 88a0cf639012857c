/*
 * On level complete or failed, broadcasts StopPulse to the button container and all its children.
 */
using UnityEngine;

public class ButtonPopStopper : MonoBehaviour {

	public GameObject buttonContainer;

	void OnLevelComplete() {
		buttonContainer.BroadcastMessage("StopPulse");
	}

	void OnLevelFailed() {
		buttonContainer.BroadcastMessage("StopPulse");
	}
}

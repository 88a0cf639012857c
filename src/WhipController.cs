/*
 * Activates the whip pieces when a Whip-tagged trigger is touched, destroying the pickup. If timed
 * is set, the pieces are switched off again whipTime seconds later.
 */
using UnityEngine;
using System.Collections;

public class WhipController : MonoBehaviour {

	public GameObject[] whipPieces;

	public bool whipActive;
	public bool timed = true;
	public float whipTime = 5;

	void Start() {
		// Applies the inspector value of whipActive to all pieces at startup.
		ApplyState();
	}

	void ApplyState() {
		foreach(GameObject g in whipPieces) {
			g.SetActive(whipActive);
		}
	}

	IEnumerator DeactivateAfterTime() {
		yield return new WaitForSeconds(whipTime);
		whipActive = false;
		ApplyState();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Whip") {
			whipActive = true;
			Destroy(other.gameObject);
			ApplyState();
			// Each pickup restarts the timer, so the whip lasts whipTime from the latest pickup.
			if(timed) {
				StopCoroutine("DeactivateAfterTime");
				// Started by name so the StopCoroutine above can cancel a pending shutoff.
				StartCoroutine("DeactivateAfterTime");
			}
		}
	}

}

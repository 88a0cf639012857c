using UnityEngine;
using System.Collections;

public class WhipController : MonoBehaviour {

	public GameObject[] whipPieces;

	public bool whipActive;
	public bool timed = true;
	public float whipTime = 5;

	void Start() {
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
			// Each pickup starts its own timer, so an earlier timer can switch the whip off before
			// the later one ends.
			if(timed) StartCoroutine("DeactivateAfterTime");
		}
	}

}

/*
 * On contact with a BossTarget-tagged trigger, removes this object's BossContinuations component
 * and, if gameState is set, sends it Lose.
 */
using UnityEngine;

public class WinOnTarget : MonoBehaviour {
	public GameObject gameState;

	void Start() {

	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "BossTarget") {
			Destroy(GetComponent<BossContinuations>());

			if(gameState != null) {
				gameState.SendMessage("Lose");
			}
		}
	}
}

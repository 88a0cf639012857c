/*
 * Barrel that starts falling under physics when it receives the Drop message, with its sound
 * playing until it enters an object tagged BarrelBasket. Once it drops below local y -25 it is
 * destroyed, and first tells the boss's BossContinuations to continue the game if
 * barrelShouldTrigger is set.
 */
using UnityEngine;

public class Barrel : MonoBehaviour {

	Rigidbody2D rigidbody2d;

	void Start () {

		rigidbody2d = GetComponent<Rigidbody2D>();
	
	}

	void Drop() {
		rigidbody2d.isKinematic = false;
		GetComponent<AudioSource>().Play();
	}
	
	void OnTriggerEnter2D(Collider2D other) {
    if (other.tag == "BarrelBasket") {
			GetComponent< AudioSource>().Stop();
		
		}

	}

	void Update () {
		if (this.transform.localPosition.y < -25) {
			
			// The boss ("bossLvl_RingMaster" with a BossContinuations) is gone once he is beaten.
			GameObject ringMaster = GameObject.Find("bossLvl_RingMaster"); 
			// The checks run left to right, so a missing boss or component stops the test before
			// its flag is read.
			if(ringMaster != null && ringMaster.GetComponent<BossContinuations>() != null && ringMaster.GetComponent<BossContinuations>().barrelShouldTrigger) {
				ringMaster.GetComponent<BossContinuations>().OnStopMoving();
			} else {
				Destroy (this.gameObject);
			}
			Destroy(this.gameObject);
		}
	}
}

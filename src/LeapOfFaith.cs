/*
 * Plays its AudioSource when a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class LeapOfFaith : MonoBehaviour {
	
	void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Player"){
		GetComponent<AudioSource>().Play();
		}
	}
}

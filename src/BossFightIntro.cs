/*
 * Two boss-intro sound cues. Each method loads its clip into the object's AudioSource and plays it
 * from the start.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;

public class BossFightIntro : MonoBehaviour {

	public AudioClip vsClashing;
	public AudioClip vsComingDown;

	public void VSClashing() {
		GetComponent<AudioSource>().clip = vsClashing;
		GetComponent<AudioSource>().Play();
	}

	public void VSComingDown() {
		GetComponent<AudioSource>().clip = vsComingDown;
		GetComponent<AudioSource>().Play();
	}
}

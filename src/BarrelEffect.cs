/*
 * Starts the particle effect when a collider whose tag ends in "Barrel" enters the trigger, and
 * plays the sound on every entry if the saved SOUNDVOLUME is above zero.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BarrelEffect : MonoBehaviour {

	public ParticleSystem effect;
	float sfxRange = 0.2f;

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag.EndsWith("Barrel")) {
			effect.Play();
		}

		// Pitch is 0.7 plus or minus sfxRange, so 0.5 to 0.9 with the default 0.2.
		float pitch = Random.Range(0.7f - sfxRange, 0.7f + sfxRange);

		this.GetComponent<AudioSource>().pitch = pitch;
		if (ObscuredPrefs.GetFloat("SOUNDVOLUME"	, 1.0f)	> 0) {
			GetComponent<AudioSource>().Play();
		}
	}
}

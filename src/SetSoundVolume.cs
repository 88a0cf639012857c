/*
 * Applies the stored SOUNDVOLUME preference (default 1) to this AudioSource at Start, and re-reads
 * it on each PlayUIButtonSound call, playing only when the volume is above zero.
 */
using UnityEngine;

public class SetSoundVolume : MonoBehaviour {

	public float soundVolume;


	// Use this for initialization
	void Start () {
		
		soundVolume = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat("SOUNDVOLUME", 1);
		GetComponent<AudioSource>().volume = soundVolume;
	}

	public void PlayUIButtonSound(){

		soundVolume = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat("SOUNDVOLUME", 1);
		GetComponent<AudioSource>().volume = soundVolume;
		if (soundVolume > 0)
		GetComponent<AudioSource>().Play();


	
	}

}

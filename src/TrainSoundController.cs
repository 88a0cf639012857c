/*
 * Fades the train sound in over the controller's warning time and out over fadeOutTime, forcing
 * silence whenever the stored SOUNDVOLUME setting is 0.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class TrainSoundController : MonoBehaviour {
	public AudioSource audio;
	public ElectricWireController controller;
	public float fadeOutTime;
	// Use this for initialization
	void Start () {
		audio.volume = 0;
	}
	
	void OnWarning()
	{
		StartCoroutine("FadeIn", controller.warningTime);
	}
	
	void OnDangerDeactivate()
	{
		StopCoroutine("FadeIn");
		// Started by name, so the string must match the lowercase method name exactly; the
		// fade-out begins at full volume whatever level the fade-in reached.
		StartCoroutine("fadeOut", this.fadeOutTime);
	}
	
	IEnumerator FadeIn(float time){
		float animationTime = 0;
		while(animationTime < time){
			audio.volume = animationTime/time;
            animationTime += Time.deltaTime;
			if(ObscuredPrefs.GetFloat("SOUNDVOLUME", 1) == 0)
				audio.volume = 0;
			yield return null;
		}
	}
	IEnumerator fadeOut(float time){
		float animationTime = 0;
		while(animationTime < time){
			audio.volume = 1.0f - animationTime/time;
            animationTime += Time.deltaTime;
			if(ObscuredPrefs.GetFloat("SOUNDVOLUME", 1) == 0)
				audio.volume = 0;
			yield return null;
		}
		audio.volume = 0;
	}
}

/*
 * Cycles a UI Image's color through a gradient while the effect is on. On stop, it fades the alpha
 * to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DiscoLightEffects : MonoBehaviour {

	public float duration;
	public bool isDiscoEffectOn;

	public Gradient gradient;


	public void PlayDiscoLight()
	{
		isDiscoEffectOn = true;
		StartCoroutine(DiscoLight());
	}

	public void StopDiscoLight()
	{
		isDiscoEffectOn = false;
		StartCoroutine(StopDisco ());
	}

	IEnumerator DiscoLight()
	{
		while(isDiscoEffectOn){
			// Gives a position from 0 to 1 that repeats every duration seconds. With duration 2 at
			// time 5, t is 0.5.
			var t = Mathf.Repeat( Time.time, duration ) / duration;
			this.GetComponent<Image>().color = gradient.Evaluate( t );
			yield return null;
		}

		yield return null;
	}

	IEnumerator StopDisco()
	{
		Image myImage = this.GetComponent<Image> ();

		float totalTime = 0;
		// Uses unscaled time so the fade finishes even when the time scale is zero. Alpha falls
		// from 0.14 to zero.
		float fadeTime = 0.3f;
		Color c = myImage.color;
		while(totalTime < fadeTime){
			c = myImage.color;
			c.a = (1 - totalTime / fadeTime) * 0.14f;
			myImage.color = c;

			totalTime += Time.unscaledDeltaTime;
			yield return null;
		}

		c.a = 0f;
		myImage.color = c;
		yield return null;
	}
}

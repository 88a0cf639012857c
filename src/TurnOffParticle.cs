/*
 * After ParticleSystemOff, fades the _TintColor alpha of this object's material from 1 to 0 over
 * fadeTime, keeping the current alpha in alphaValue.
 */
using UnityEngine;
using System.Collections;

public class TurnOffParticle : MonoBehaviour 
{
	public float fadeTime;
	public float alphaValue;

	public void ParticleSystemOff()
	{
		// Resetting alphaValue to 1 lets the loop run again after an earlier fade ended.
		alphaValue = 1;
		StartCoroutine(FadeEffect());
		print("Fade Effect");
	}
	
	/// <summary>
	/// Runs until alpha is 0.01 or less, fading over fadeTime from when the fade began.
	/// </summary>
	private IEnumerator FadeEffect()
	{
		float startTime = Time.time;
		while (alphaValue > .01) 
		{
			Color c = this.GetComponent<Renderer>().material.GetColor("_TintColor");
			// Alpha follows elapsed time, not frame count: with fadeTime 2 it is 0.5 one second
			// in, and the loop stops at 0.01 or less, about 1.98 s in.
			c.a = Mathf.Lerp(1f, 0, (Time.time - startTime) / fadeTime);
			this.GetComponent<Renderer>().material.SetColor("_TintColor", c);
			alphaValue = c.a;
			yield return null;
		}
		print (alphaValue);
		yield return null;
	}
	
	/// <summary>
	/// Lerps the material colour's alpha toward aValue over aTime seconds, with RGB set to white.
	/// </summary>
	IEnumerator FadeTo(float aValue, float aTime)
	{
		float alpha = this.GetComponent<Renderer>().material.color.a;
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime/aTime) 
		{
			Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
			this.GetComponent<Renderer>().material.color = newColor;
			yield return null;
		}
	}
}

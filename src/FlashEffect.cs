/*
 * Flashes an Image's alpha up to finalAlpha and back to 0, or only down from finalAlpha, over
 * fadeTime per leg. It uses unscaled time, so it also runs while the game is paused.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlashEffect : MonoBehaviour 
{
	public float fadeTime;
	
	public float finalAlpha;
	
	public bool isOnStart;
	public bool isFadeOutOnly;
	
	// Use this for initialization
	void Start ()
	{
		if(isFadeOutOnly  & isOnStart)
		{
			//Fade out only (fader out test)
			StartCoroutine(FEffectOutOnly());
		}
		else if(isOnStart)
		{
			//Fade in and then to transparent
			StartEffect();
		}
	}
	
	void StartEffect()
	{
		StartCoroutine( FEffect() );
	}
	
	IEnumerator FEffect()
	{
		Image myImage = GetComponent<Image>();
		
		float totalTime = 0;
		
		Color c = myImage.color;
		
		while( totalTime < fadeTime )
		{
			// The color is re-read each frame, so RGB changes made elsewhere are kept and only
			// alpha is driven.
			c = myImage.color;
			
			// With fadeTime 1 and finalAlpha 0.8, alpha is 0.4 when totalTime is 0.5 on the way
			// up, and again on the way down.
			c.a = (totalTime/fadeTime) * finalAlpha;
			
			myImage.color = c;
			
			totalTime += Time.unscaledDeltaTime;

			yield return null;
		}
		
		c.a = finalAlpha;
		
		myImage.color = c;
	
		totalTime = 0;
		
		while( totalTime < fadeTime )
		{
			c = myImage.color;
			
			c.a = (1 - totalTime/fadeTime) * finalAlpha;
			
			myImage.color = c;

			totalTime += Time.unscaledDeltaTime;

			yield return null;
		}
		
		c.a = 0;
		
		myImage.color = c;
	}
	
	IEnumerator FEffectOutOnly()
	{
		Image myImage = GetComponent<Image>();
		
		float totalTime = 0;
		
		Color c = myImage.color;
		
		c.a = finalAlpha;
		
		myImage.color = c;
	
		totalTime = 0;
		
		while( totalTime < fadeTime )
		{
			c = myImage.color;
			
			c.a = (1 - totalTime/fadeTime) * finalAlpha;
			
			myImage.color = c;

			totalTime += Time.unscaledDeltaTime;

			yield return null;
		}
		
		c.a = 0;
		
		myImage.color = c;
	}
}

/*
 * Flashes a UI Image by ramping its alpha from 0 to finalAlpha and back in repeated cycles. It
 * stops after falshingDuration with a final fade-out. StartPortalFlashEffect starts both
 * coroutines together, and they share isFlashing.
 */
using UnityEngine;
using System.Collections;

public class PortalFlashingEffect : MonoBehaviour {
	public float fadeTime;
	public float finalAlpha;
	public bool isFlashing;
	public float falshingDuration;

	public void StartPortalFlashEffect() {
		isFlashing = true;


		StartCoroutine(FEffect());
		// Starts the stop timer at once, so each flash lasts falshingDuration from this call.
		StopPortalFlashEffect ();
	}

	public void StopPortalFlashEffect(){
	
		StartCoroutine(StopFEffect());
	}
	
	IEnumerator FEffect() 
	{
		
		UnityEngine.UI.Image myImage = GetComponent<UnityEngine.UI.Image>();
		
		float totalTime = 0;
		
		Color c = myImage.color;


		// The flag is checked only between cycles, so a cycle already in progress completes after
		// the stop.
		while (isFlashing) {

			c.a = finalAlpha;
			
			myImage.color = c;
			
			totalTime = 0;
			
			while(totalTime < fadeTime) 
			{
				c = myImage.color;
				
				// Example: fadeTime 0.5 and finalAlpha 0.8 give an alpha of 0.4 at 0.25 s.
				c.a = (totalTime/fadeTime) * finalAlpha;
				
				myImage.color = c;
				
				totalTime += Time.unscaledDeltaTime;
				
				yield return null;
			}


			
			c.a = finalAlpha;
			
			myImage.color = c;
			
			totalTime = 0;
			
			while(totalTime < fadeTime) 
			{
				c = myImage.color;
				
				c.a = (1 - (totalTime/fadeTime)) * finalAlpha;
				
				myImage.color = c;
				
				totalTime += Time.unscaledDeltaTime;
				
				yield return null;
			}
			
			c.a = 0;
			
			myImage.color = c;


		}
	}

	IEnumerator StopFEffect() 
	{
		// This wait uses scaled time, while the fades use unscaled time.
		yield return new WaitForSeconds (falshingDuration);

		isFlashing = false;

		UnityEngine.UI.Image myImage = GetComponent<UnityEngine.UI.Image>();
		
		float totalTime = 0;
		
		Color c = myImage.color;
		
		c.a = finalAlpha;
		
		myImage.color = c;
		
		totalTime = 0;

		while(totalTime < fadeTime) 
		{
			c = myImage.color;
			
			c.a = (1 - (totalTime/fadeTime)) * finalAlpha;
			
			myImage.color = c;
			
			totalTime += Time.unscaledDeltaTime;
			
			yield return null;
		}
		
		c.a = 0;
		
		myImage.color = c;

	}
	
}

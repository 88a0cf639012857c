/*
 * Fades a UI Image from opaque to transparent over fadeTime, waits fadeTime more, then sends
 * messageString to myMGGameManager.
 */
using UnityEngine;
using System.Collections;

public class TutorialMGFadeOut : MonoBehaviour {
	
	public float fadeTime;
	
	public string messageString;
    public GameObject myMGGameManager;
	
	public void StartFadeEffect() {
        
        StartCoroutine(FadeEffect());
	}
	
	IEnumerator FadeEffect() 
	{
		
		UnityEngine.UI.Image myImage = GetComponent<UnityEngine.UI.Image>();
		
		float totalTime = 0;
		
		while(totalTime < fadeTime) 
		{
			Color c = myImage.color;
			// Example: a fadeTime of 2 gives an alpha of 0.75 after 0.5 s.
			c.a = 1 -(totalTime/fadeTime);
			
			myImage.color = c;
			
			c = myImage.color;
			
			c.a = 1 -(totalTime/fadeTime);
			
			myImage.color = c;
			
			// Unscaled time lets the fade, and the wait after it, run during a pause.
			totalTime += Time.unscaledDeltaTime;
			
			yield return null;
		}
		
		// This wait also runs in real time, so the message arrives about twice fadeTime after
		// StartFadeEffect.
		yield return new WaitForSecondsRealtime(fadeTime);
        myMGGameManager.SendMessage(messageString);

	}
	
}

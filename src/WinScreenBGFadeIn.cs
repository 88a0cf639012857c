using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen Image from transparent to opaque, and on normal levels fires the confetti
/// particle systems part way through.
/// </summary>
public class WinScreenBGFadeIn : MonoBehaviour 
{
	public float fadeTime;
	public bool isNormalLevel;
	public bool isOnStart;
	public bool isMiniGame;
	
	// Use this for initialization
	void Start () 
	{
		if(isOnStart)
		{
			StartFadeEffect();
		}
	}
	
	void StartFadeEffect()
	{
		StartCoroutine( FadeEffect() );
	}
	
	IEnumerator FadeEffect()
	{
		Image myImage = GetComponent<Image>();
		
		float totalTime = 0;
		
		Color c = myImage.color;
		
		// Alpha is zeroed before the half-second wait, so the image stays hidden until the fade
		// begins.
		c.a = 0;
		
		myImage.color = c;
		
		if(!isOnStart && !isMiniGame)
		{
			//If not on start up, but a transition from the play again state
			GetComponent<Animation>().Play("anim_WinScreen");
		}
		
		yield return new WaitForSeconds(.5f); //Wait 1/2 a second - for IOS sad star bug
		
		if(isNormalLevel)
		{
			WinScreenPE();
		}	
		
		// Unscaled time keeps the fade running while the game is paused. With fadeTime 2, alpha is
		// 0.25 after 0.5 s. A fadeTime of zero skips the loop and sets alpha to 1 at once.
		while( totalTime < fadeTime )
		{
			c = myImage.color;
			
			c.a = totalTime/fadeTime;
			
			myImage.color = c;

			totalTime += Time.unscaledDeltaTime;

			yield return null;
		}
		
		c.a = 1;
		
		myImage.color = c;
		
	}
	
	void WinScreenPE()
	{
		ParticleSystem PE1 = GameObject.Find( "ps_PopStarConfetti" ).GetComponent<ParticleSystem>();
		
		ParticleSystem PE2 = GameObject.Find( "ps_PopDiamondsConfetti" ).GetComponent<ParticleSystem>();
		
		PE1.Play();
		
		PE2.Play();
	}
}

/*
 * Shows or hides the hat cage. Start unlocks it silently unless it is already locked. LockCage
 * enables its collider and sprite and plays the caged sound, and UnlockCage disables the collider
 * and plays the broken animation.
 */
using UnityEngine;

public class HatGoalCage : MonoBehaviour 
{
	public SpriteRenderer mySprite;
	public bool isCageOn;
	public AudioClip hatCagedSound;
	public AudioClip keyGottenSound;
	public bool isFirstTime;
	// Use this for initialization
	void Start () 
	{
		// A cage locked before its Start (GameState's restore) stays locked.
		if(isCageOn) return;
		// isFirstTime makes this opening UnlockCage skip the key sound, which plays only on later
		// unlocks.
		isFirstTime = true;
		UnlockCage();
		mySprite.enabled = false;
	}
	
	void LockCage()
	{
		GetComponent<AudioSource>().clip = hatCagedSound;
		isCageOn = true;
		BoxCollider2D col  = GetComponent<BoxCollider2D>();
		col.enabled = true ;
		mySprite.enabled = true;
		GetComponent<Animation>().Play("anim_HatCageIntro");
		GetComponent<AudioSource>().Play();
	}	
	
	void UnlockCage()
	{
		isCageOn = false;
		BoxCollider2D col  = GetComponent<BoxCollider2D>();
		col.enabled = false ;
		GetComponent<Animation>().Play("anim_HatCageBroken");
		if(isFirstTime)
		{
			isFirstTime = false;
		}else
		{
			GetComponent<AudioSource>().clip = keyGottenSound;
			GetComponent<AudioSource>().Play();
		}
		

	}
}

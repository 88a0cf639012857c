using UnityEngine;
using System.Collections;

///////////////////////////////////////////
/* Mini Game - Ticket Slash LookAtPlayer */
///////////////////////////////////////////
/* This script manages the watchful eyes of the Ringleader.
 */ 

public class RingMaster_TS : MonoBehaviour 
{
// Variables
	public GameManager_TS myGameManager;
	public float lookSpeed;				// Time after which RM looks at the player again after removing his eyes
	public float lookTime;				// Time RM looks at player
	public float tempSpeed; 			// A temporary speed variable that does not affect original speed. Originals for things to adhere to.
	public float tempTime; 				// A temporary time variable that does not affect original time. Originals for things to adhere to.
	
// Sprite references
	public GameObject myRMWatchingSprite;
	public GameObject myRMInbetweenSprite;
	public GameObject myRMNotWatchingSprite;
	
// Levels
	public bool isRMWatching;		// Variable to check if a player is slashing while WatchingSprite is on. Sent off to TicketDetector_TS.
	public float timeToWait; 		// Determines how long for them to look away
	public float maxTimeToLookAway;	// In the instance of a Low Level for the entire game, 	 they will have this gigantic timeToWait if Level 1 to 5.
	public float easyTimeToLookAway;// For Min/Max Difficulties
	public float mediumTimeToLookAway;
	public float hardTimeToLookAway;
	public float minTimeToLookAway; 

	void Start () 
	{
		myGameManager = FindObjectOfType(typeof(GameManager_TS)) as GameManager_TS;
		// When games are initialized, the RingMasters should already be at their Default/Normal Speeds and Time. Store in Temporary variable for reset purposes.
		tempSpeed = lookSpeed;
		tempTime = lookTime;
	}
	
	void StartGame()
	{
		StartCoroutine(LookAwayFromPlayer());
	}
	
	public void StartPopFace()
	{
		StartCoroutine(PopFace());
	}
	
	/// <summary>
	/// Grows the watching sprite from its own scale toward 38 and back, at popSpeed 5 (about 0.2 s
	/// each way).
	/// </summary>
	IEnumerator PopFace() 			// An Animation to pop up the watchfulSprite briefly.
	{
		float popSpeed = 5.0f;
		float count = 0.0f;
		bool popHappening = true;		
		bool goBack = false;	
		
		Vector3 oriScale = myRMWatchingSprite.gameObject.transform.localScale; // Take original scale of game object, and perform a growing animation
		
		while(popHappening)
		{
			// Count to 1
			if (goBack == false)
			{
				count += Time.deltaTime*popSpeed;
			} 
			// Return to 0.
			else
			{
				count -= Time.deltaTime*popSpeed;
			}
			
			// This is where we scale it as we count to 1
			myRMWatchingSprite.gameObject.transform.localScale = Vector3.Lerp(oriScale, new Vector3(38, 38, 38), count);
			
			// Ends with a shrink back to the original scale.
			if (count >= 1.0)
			{ 
				goBack = true;
			}
			
			// Stopping below -0.1 lets the lerp clamp at 0, so the sprite settles back at its
			// original scale.
			if (count < -0.1)
			{ 
				popHappening = false;
			}
			yield return null;
		}
	}

//======== MECHANICS! ========//
	IEnumerator LookAtPlayer() 
	{
		// If the game has ended, the coroutine stops here and the cycle does not continue.
		if(myGameManager.isGameActive == true){
			// Switch off both and Becomes Blinking
			myRMWatchingSprite.SetActive(false);	
			myRMNotWatchingSprite.SetActive(false);
			myRMInbetweenSprite.SetActive(true);
			
			// Wait for variable speed to run, therefore, blink count as time
			yield return new WaitForSeconds(tempSpeed);

			// Then change from Blinking to Looking
			myRMInbetweenSprite.SetActive(false);
			myRMWatchingSprite.SetActive(true);
			// Set only after the blink wait, so slashing during the blink still counts.
			isRMWatching = true;

			// A timer to go back to look away
			yield return new WaitForSeconds(tempTime);
			StartCoroutine(LookAwayFromPlayer());
		}
	}
	
	IEnumerator LookAwayFromPlayer() 
	{
		if(myGameManager.isGameActive == true) {
			// Change sprite from watching to looking away
			myRMNotWatchingSprite.SetActive(false);
			myRMWatchingSprite.SetActive(false);
			myRMInbetweenSprite.SetActive(true);
			// Cleared before the blink, so the player is safe from the start of looking away.
			isRMWatching = false;
			
			// Wait for {variable} seconds to simulate blinking
			yield return new WaitForSeconds(tempSpeed);
			
			// Change back from blink to not watching
			myRMInbetweenSprite.SetActive(false);
			myRMNotWatchingSprite.SetActive(true);

			StartCoroutine(WaitTillLookBack());
		}
	}
	
	IEnumerator WaitTillLookBack() 
	{
		if(myGameManager.isGameActive == true) {
			// Min Score = Easy Mode, Increasing score = Increasing Difficulty. This is where we set the time limits and difficulty conditions.
			// Based on this, the speed, and time to look back will all vary. Read more for details.
			if (myGameManager.ticketsSlashed <= myGameManager.easyMaxDifficulty)
			{
				// Time they look away - setting TimeWait via a random so it is not static. Refer to inspector settings
				timeToWait = Random.Range(this.maxTimeToLookAway, this.easyTimeToLookAway);
			}
			
			// Medium Score = Medium Mode
			if (myGameManager.ticketsSlashed > myGameManager.easyMaxDifficulty && myGameManager.ticketsSlashed <= myGameManager.mediumMaxDifficulty)
			{
				// Time they look away - setting TimeWait via a random so it is not static. Refer to inspector settings
				timeToWait = Random.Range(this.easyTimeToLookAway, this.mediumTimeToLookAway);
				
				// Speed They Look Away Faster by DIVIDING ORIGINAL LOOK SPEED by a number
				tempTime = this.lookTime / 2;	// Watch for less time
				// For example, lookSpeed 1 gives a blink of 0.8 s in medium, 0.667 s in hard, and
				// 0.5 s in ringmaster.
				tempSpeed = this.lookSpeed / 1.25F; // Looks back quicker
			}
			
			// Hard Score = Hard Mode
			if (myGameManager.ticketsSlashed > myGameManager.mediumMaxDifficulty && myGameManager.ticketsSlashed < myGameManager.hardMaxDifficulty)
			{
				// Time they look away - setting TimeWait via a random so it is not static. Refer to inspector settings
				timeToWait = Random.Range(this.mediumTimeToLookAway, this.hardTimeToLookAway);
				
				// Speed They Look Away Faster by DIVIDING ORIGINAL LOOK SPEED by a number
				tempTime = this.lookTime / 3;	// Watch for less time
				tempSpeed = this.lookSpeed / 1.5F; // Looks back quicker
				
			}
			
			// Ringmaster Mode
			if (myGameManager.ticketsSlashed >= myGameManager.hardMaxDifficulty)
			{
				// Time they look away - setting TimeWait via a random so it is not static. Refer to inspector settings
				timeToWait = Random.Range(this.hardTimeToLookAway, this.minTimeToLookAway);
				
				// Speed They Look Away Faster by DIVIDING ORIGINAL LOOK SPEED by a number
				tempTime = this.lookTime / 4;	// Watch for less time
				tempSpeed = this.lookSpeed / 2F; // Looks back quicker
				
			}
			
			// Waiting is the only delay before the next look, so timeToWait must be greater than
			// zero for the look-away to be noticeable.
			yield return new WaitForSeconds(timeToWait);
			StartCoroutine(LookAtPlayer());
		}
	}
}

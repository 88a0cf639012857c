/*
 * Runs one hop of the bunny across the map per visit. Start reads the static count to pick the
 * starting location, sets currentScene, enlarges that location's mask through MapIdleManager and
 * tweens the bunny in beside it. Two seconds later an Invoke moves it to the next location,
 * shrinking the old mask and enlarging the new one, while HealBunny changes its eye after a
 * second; from the farm it does not move on. When the move ends, StopHop and BunnyFinish pull the
 * bunny onto the location, shrink it to nothing, raise count and ask NextEnvironmentTrigger for
 * the next level. MapIdleManager and MapScoresManager read currentScene to choose their own
 * tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
#pragma warning disable 0219, 0414, 0649

public class MapMovementManager : MonoBehaviour {

	[Header("Character Movement Tweens")]
	public bool IGNORE;
	/// <summary>
	/// MapIdleManager casts these values to int as location ids, so their order fixes the numbers:
	/// circus 0, city 1, forest 2, farm 3.
	/// </summary>
	public enum transition { CircusComplete, CityComplete, ForestComplete, FarmComplete };
	public transition currentScene;
	public MapIdleManager localIdleRef;
	public LeanTweenType bunnyBegin;
	public LeanTweenType bunnyMovement;
	public LeanTweenType bunnyFinish;
	public Image bunny;

	public GameObject eye1;
	public GameObject eye2;
	public GameObject eye3;

	[Header("Using UI Images For Map")]
	public Image ringmaster;
	public Image circus;
	public Image city;
	public Image forest;
	public Image farm;
	public NextEnvironmentTrigger nextScene;	//the script that triggers the next level, works for all platforms

	public ParticleSystem bunnyHealing;

	[Header("Bunny Movement")]
	public float positionalOffset; 				//How far away the bunny is from the centerd idling location
	public float travelTime;					//How long the bunny takes to move from one building to the other
	public float hopRotationTime;				//The time it takes to rotate to either roation amounts
	public float hopRotationAmmount;			//Rotation ammount (lerps from negative to positive)
	private bool flipBunnySprite;				//Used for flipping the bunny facing leftor right
	private Vector3 bunnyStartPosition;			//The Original idling position of the bunny 
	private bool bunnyHop;						//Determines if to play the hop and rotate animations
	/// <summary>
	/// Static, so it keeps its value across scene loads while the app runs. BunnyFinish raises it
	/// after each completed hop, and SetCount overwrites it.
	/// </summary>
	private static int count = 0;			//A count used for start up only

	public bool PlayBunnyHealEffect;


	void Start () {
		if(!IGNORE){
			bunny.GetComponentInChildren<Animator>().SetBool("IsFacingRight", true);	
			// count picks the starting location: 0 circus, 1 city, 2 forest, 3 or more farm. A
			// farm visit raises count to 4, which the >= 3 test still catches.
			if (count == 0) {
		    	UpdateBunnyEye(0);
				currentScene = transition.CircusComplete;
				localIdleRef.ShrinkMaskSize((int)MapMovementManager.transition.CircusComplete, 1f);
				bunny.rectTransform.position = new Vector3(circus.rectTransform.position.x,
	                                          				circus.rectTransform.position.y, 
	                                          				circus.rectTransform.position.z); 
	        	StartTween(circus, 1);
			}
	
			if (count == 1) {
		    	UpdateBunnyEye(1);
				localIdleRef.ShrinkMaskSize((int)MapMovementManager.transition.CityComplete, 1f);
	        	currentScene = transition.CityComplete;
				bunny.rectTransform.position = new Vector3(city.rectTransform.position.x,
	                                          				city.rectTransform.position.y,
	                                          				city.rectTransform.position.z);
	        	StartTween(city, -1);
				bunny.rectTransform.localRotation = Quaternion.Euler(0f, 180f, 0f);
			}
	
			if (count == 2) {
		    	UpdateBunnyEye(2);
				localIdleRef.ShrinkMaskSize((int)MapMovementManager.transition.ForestComplete, 1f);
	 			currentScene = transition.ForestComplete;
	        	bunny.rectTransform.position = new Vector3(forest.rectTransform.position.x,
	                        									forest.rectTransform.position.y,
	                        									forest.rectTransform.position.z);
	        	StartTween(forest, 1);
		    }
	
			// The farm start sets no eye.
			if (count >= 3) {
				localIdleRef.ShrinkMaskSize((int)MapMovementManager.transition.FarmComplete, 1f);
				currentScene = transition.FarmComplete;
	     	   	bunny.rectTransform.position = new Vector3(farm.rectTransform.position.x,
	                        									farm.rectTransform.position.y,
	                        									farm.rectTransform.position.z);
	        	StartTween(farm, -1);
	    	}
			// Collapses the bunny to zero scale; StartTween has already queued its scale tween
			// toward 1 over 2.5 s.
			bunny.rectTransform.localScale = new Vector3 (0, 0, 0);
		}
    }

    /// <summary>
    /// Keeps the healing particles on the bunny every frame, so the effect follows it while it
    /// moves.
    /// </summary>
    void Update () {
		if(!IGNORE){
			bunnyHealing.transform.position = bunny.transform.position;
		}
    }

	/// <summary>
	/// dirMod above 0 places the bunny positionalOffset to the right of startNextTo; any other
	/// value places it to the left. Either move takes 2.5 s with the bunnyBegin ease.
	/// </summary>
	void StartTween(Image startNextTo, float dirMod){
		if (dirMod > 0) {
			LeanTween.move (bunny.gameObject, new Vector3 (startNextTo.rectTransform.position.x + positionalOffset, 
		                                              startNextTo.rectTransform.position.y, 
		                                              startNextTo.rectTransform.position.z), 2.5f).setEase (bunnyBegin);
		} else {
			LeanTween.move (bunny.gameObject, new Vector3 (startNextTo.rectTransform.position.x - positionalOffset, 
		                                              startNextTo.rectTransform.position.y, 
		                                              startNextTo.rectTransform.position.z), 2.5f).setEase (bunnyBegin);
		}
		LeanTween.scale (bunny.rectTransform, new Vector3 (1, 1, 1), 2.5f).setEase (bunnyBegin);
	    // The next hop starts 2 s into the 2.5 s entrance, so the two overlap. The farm is the last
	    // location: from there the bunny finishes where it is.
	    if(currentScene == transition.CircusComplete){
               Invoke("MoveToCity", 2f);
		} else if (currentScene == transition.CityComplete){
              Invoke("MoveToForest", 2f);
        } else if (currentScene == transition.ForestComplete){
              Invoke("MoveToFarm", 2f);
        } else if (currentScene == transition.FarmComplete){
              Invoke("StopHop", 2f);
        }
		
	}

	/// <summary>
	/// Clearing bunnyHop lets the rocking loop end once its current rotation tween completes. Half
	/// a second later BunnyFinish takes the bunny off the map.
	/// </summary>
	void StopHop(){
		bunnyHop = false;
		Invoke ("BunnyFinish", 0.5f);
	}

	/// <summary>
	/// Each MoveTo step passes the enlarged mask from the previous location to the next through two
	/// ShrinkMaskSize calls. It sets currentScene before moving, so BunnyFinish sees the new
	/// location, and the move ends in StopHop. The eye changes one second later, in HealBunny.
	/// </summary>
	void MoveToCity(){
		StartCoroutine(HealBunny(1));
	 	localIdleRef.ShrinkMaskSize((int)MapMovementManager.transition.CircusComplete, -1f);
		localIdleRef.ShrinkMaskSize((int)MapMovementManager.transition.CityComplete, 1f);
        bunnyHop = true;
        BunnyRotateLeft();
        currentScene = transition.CityComplete;
        // Stops positionalOffset left of the city; MoveToForest stops right of the forest, and
        // MoveToFarm left of the farm.
        LeanTween.move (bunny.gameObject, new Vector3 (city.rectTransform.position.x - positionalOffset, 										
	                                              city.rectTransform.position.y, 
	                                              city.rectTransform.position.z), travelTime).setEase (bunnyMovement).setOnComplete(StopHop);
	}

	void MoveToForest(){
		StartCoroutine(HealBunny(2));
		localIdleRef.ShrinkMaskSize((int)MapMovementManager.transition.CityComplete, -1f);
		localIdleRef.ShrinkMaskSize((int)MapMovementManager.transition.ForestComplete, 1f);
        // bunnyHop is set, but no rotation starts on this hop, so the bunny travels without
        // rocking.
        bunnyHop = true;
        currentScene = transition.ForestComplete;
        LeanTween.move (bunny.gameObject, new Vector3 (forest.rectTransform.position.x + positionalOffset, 										
	                                              forest.rectTransform.position.y, 
	                                              forest.rectTransform.position.z), travelTime).setEase (bunnyMovement).setOnComplete(StopHop);
	}

	void MoveToFarm(){
		 StartCoroutine(HealBunny(3));
		 localIdleRef.ShrinkMaskSize((int)MapMovementManager.transition.ForestComplete, -1f);
		 localIdleRef.ShrinkMaskSize((int)MapMovementManager.transition.FarmComplete, 1f);
		 bunnyHop = true;
		 BunnyRotateLeft();
		 currentScene = transition.FarmComplete;
		 LeanTween.move (bunny.gameObject, new Vector3 (farm.rectTransform.position.x - positionalOffset, 										
	                                              farm.rectTransform.position.y, 
	                                              farm.rectTransform.position.z), travelTime).setEase (bunnyMovement).setOnComplete(StopHop);
	}

	/// <summary>
	/// BunnyRotateLeft and BunnyRotateRight call each other on completion. This rocks the bunny
	/// between -hopRotationAmmount and +hopRotationAmmount, each swing taking hopRotationTime,
	/// until bunnyHop turns false.
	/// </summary>
	void BunnyRotateLeft(){
		if (bunnyHop) {
			LeanTween.rotateZ (bunny.gameObject, hopRotationAmmount * -1f, hopRotationTime).setEase (bunnyMovement).setOnComplete (BunnyRotateRight);
		}
	}

	void BunnyRotateRight(){
		if (bunnyHop) {
			LeanTween.rotateZ (bunny.gameObject, hopRotationAmmount, hopRotationTime).setEase (bunnyMovement).setOnComplete (BunnyRotateLeft);
		}
	}

	/// <summary>
	/// Handles only the three arrival scenes. In each, the bunny slides onto the location's centre
	/// and shrinks to zero over 1 s, then the next level loads; count rises so the next Start
	/// begins one location later.
	/// </summary>
	void BunnyFinish(){
		if (currentScene == transition.CityComplete) {
			LeanTween.move (bunny.gameObject, city.rectTransform.position, 1f).setEase (bunnyFinish);
			LeanTween.scale (bunny.rectTransform, new Vector3 (0, 0, 0), 1f).setOnComplete (TriggerNextLevel).setEase (bunnyBegin);
			count++;
		}
		if (currentScene == transition.ForestComplete) {
			bunny.rectTransform.localRotation = Quaternion.Euler(0f, 180f, 0f);
			LeanTween.move (bunny.gameObject, forest.rectTransform.position, 1f).setEase (bunnyFinish);
			LeanTween.scale (bunny.rectTransform, new Vector3 (0, 0, 0), 1f).setOnComplete (TriggerNextLevel).setEase (bunnyBegin);
			count++;
		}
		if (currentScene == transition.FarmComplete) {
			LeanTween.move (bunny.gameObject, farm.rectTransform.position, 1f).setEase (bunnyFinish);
			LeanTween.scale (bunny.rectTransform, new Vector3 (0, 0, 0), 1f).setOnComplete (TriggerNextLevel).setEase (bunnyBegin);
			count++;
		}
	}

	void TriggerNextLevel(){
		nextScene.NextLevel ();
	}

	/// <summary>
	/// After a one-second delay, plays the heal effect if enabled and switches the eye.
	/// HealBunny(2) and HealBunny(3) both show eye3, because UpdateBunnyEye sends every number
	/// other than 0 and 1 there.
	/// </summary>
	IEnumerator HealBunny(int eye){
		yield return new WaitForSeconds (1f);
		PlayBunnyHeal ();
		UpdateBunnyEye (eye);

	}

	void PlayBunnyHeal(){

		// With PlayBunnyHealEffect off, no flash or particles play, though HealBunny still changes
		// the eye.
		if (PlayBunnyHealEffect) {
			bunny.GetComponentInChildren<TintFlash> ().Trigger (1);		
			bunnyHealing.Play ();
			// StopBunnyHeal stops the particles 1.5 s later.
			Invoke ("StopBunnyHeal", 1.5f);
		}
	}

	void StopBunnyHeal(){
		bunnyHealing.Stop ();
	}

	/// <summary>
	/// Turns all three eyes off first, so exactly one is active afterwards.
	/// </summary>
	void UpdateBunnyEye(int number){
		SetAllEyesOff ();
		if (number == 0) {
			eye1.SetActive (true);
		}else if(number == 1){
			eye2.SetActive(true);
		}else{
			eye3.SetActive(true);
		}
	}

	void SetAllEyesOff(){
		eye1.SetActive (false);
		eye2.SetActive (false);
		eye3.SetActive (false);
	}

	/// <summary>
	/// Overwrites the static count, which chooses where the next Start places the bunny.
	/// </summary>
	public void SetCount(int number){
		count = number;
	}

}

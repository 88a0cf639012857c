/*
 * Stages the ring master's level disruptions. StartRMEvent unlocks an achievement, then starts one
 * RingMasterAnimation coroutine for each enabled event flag whose done flag is still false; each
 * coroutine holds the walkers, plays the intro and sends the event's method name to this
 * GameObject. Each handler applies its effect, usually after a short animation, and then removes
 * this component as a disruptor from the shared movingObjects array. The Execute methods apply an
 * event's end state at once, with no animation or walker release, and set the done flags.
 * ShakeDevice, InkSplash and FallingDanger have no done flag, so they run on every StartRMEvent
 * call.
 */
using UnityEngine;
using System.Collections;

public class RingMasterEvents : MonoBehaviour {
 
	public Camera myMainCamera;
	public GameObject myUICanvas;
	public GameObject myDirectionalLight;
	
	public GameObject myFalingDanger;
	
	/// <summary>
	/// Each RingMasterAnimation run fills this with the PlatformerBunnyMovement objects found at
	/// that moment, and the handlers release exactly this set. Walkers that appear after the search
	/// were never disrupted.
	/// </summary>
	private PlatformerBunnyMovement[] movingObjects;
	
	public HatCageKey myHatCageKey;
	
	public GameObject myRingMasterAnimation;
	
	public GameObject[] myHiddenDagers;
	
	public GameObject mySpawnHatNewPosition;
	public GameObject myGoalHatNewPosition;
	
	public GameObject mySmokePoff;
	
	public GameObject myEQFlip;
	public GameObject myEQInvert;
	
	public AudioClip ringMasterEvilLaugh;
	public AudioClip hatsDisappearingSound;
	public AudioClip hatsAppearingSound;
	public AudioClip flipEffectSound;
	
	/// <summary>
	/// Each of these flags enables one event in StartRMEvent. The done and shown fields below stop
	/// an event from being queued again once its handler or Execute method has run.
	/// </summary>
	public bool isInvertScreen;
	public bool isFlipScreen;
	public bool isShakeDevice;
	public bool isInkSplash;
	public bool isFallingDanger;
	public bool isHiddenDanger;
	public bool isHatGoalCaged;
	public bool isHatsSwitch;
	
	/// <summary>
	/// Only the event handlers and Execute methods set these. While a flag is false, StartRMEvent
	/// queues its event again on each call.
	/// </summary>
	public bool hatSwitchDone = false;
	public bool screenFlipDone = false;
	public bool invertScreenDone = false;
	public bool hiddenDangerShown = false;
	public bool hatGoalCagedDone = false;
	
	void Awake(){
		// These lookups by scene object name overwrite any camera or canvas assigned in the
		// inspector. If no active object is named Main Camera, the GetComponent call here throws.
		myMainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		myUICanvas = GameObject.Find("CanvasHolder");
	}

	// Use this for initialization
	void Start () {

		
		// Hidden dangers start inactive and are only switched on by ShowHiddenDanger or
		// ExecuteShowHiddenDanger (which GameState's restore may have run before this Start).
		for(int i = 0; i < myHiddenDagers.Length && !hiddenDangerShown; i++){
			myHiddenDagers[i].gameObject.SetActive(false);
		}
	}
	
	void StartRMEvent(){
		// A SocialAchievementSystem must be in the scene. If none is found, the cast gives null
		// and the next line throws before any event is queued. The unlock is sent on every call,
		// even when all events are already done.
		SocialAchievementSystem socialAchievement = FindObjectOfType(typeof(SocialAchievementSystem)) as SocialAchievementSystem;
		socialAchievement.SendMessage("UnlockGetRMEventAchievement");
		// The checks are independent. Enabling several flags starts several intros in the same
		// frame, and every event name is sent at the same moment, 3.8 seconds later.
		if(isInvertScreen && !invertScreenDone){
			StartCoroutine(RingMasterAnimation("InvertScreen"));
		}
		if(isFlipScreen && !screenFlipDone){
			StartCoroutine(RingMasterAnimation("FlipScreen"));
		}
		if(isShakeDevice){
			StartCoroutine(RingMasterAnimation("ShakeDevice"));
		}
		if(isInkSplash){
			StartCoroutine(RingMasterAnimation("InkSplash"));
		}
		if(isFallingDanger){
			StartCoroutine(RingMasterAnimation("FallingDanger"));
		}
		if(isHiddenDanger && !hiddenDangerShown){
			StartCoroutine(RingMasterAnimation("HiddenDanger"));
		}
		if(isHatGoalCaged && !hatGoalCagedDone){
			StartCoroutine(RingMasterAnimation("HatGoalCaged"));
		}
		if(isHatsSwitch && !hatSwitchDone){
			StartCoroutine(RingMasterAnimation("HatsSwitch"));
		}
	}
	
	/// <summary>
	/// Pauses every PlatformerBunnyMovement, plays the intro, then calls the event by name. Total delay
	/// before the event is 0.8 + 3 = 3.8 seconds.
	/// </summary>
	IEnumerator RingMasterAnimation(string function){
		// Each walker found here gets this component as a disruptor. It stays held until an event
		// handler calls the matching RemoveDisruptor.
		movingObjects = FindObjectsOfType(typeof(PlatformerBunnyMovement)) as PlatformerBunnyMovement[];
        foreach(PlatformerBunnyMovement o in movingObjects)
        {
            o.AddDisruptor(this);
        }
		
		myRingMasterAnimation.SetActive(true);
		myRingMasterAnimation.GetComponent<Animation>().Play("anim__RingMasterEventIntro");
		
		yield return new WaitForSeconds(0.8f);
		
		GetComponent<AudioSource>().clip = ringMasterEvilLaugh;
		GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(3f);
		// SendMessage calls the named method on every script on this GameObject, private ones
		// included. Unity logs an error if no script has a method of that name.
		gameObject.SendMessage(function);
	}
	
	///////// INVERT SCREEN ///////// 
	 void InvertScreen(){
		StartCoroutine(StartInvertScreen());
	}
	
	/// <summary>
	/// The quote card appears, its animation starts 0.5 s later, and the card hides after another
	/// 1.3 s, when the inversion is applied. Walkers resume 5.6 s after StartRMEvent (3.8 + 0.5 +
	/// 1.3).
	/// </summary>
	IEnumerator StartInvertScreen(){
		myEQInvert.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		myEQInvert.GetComponent<Animation>().Play("anim__EventQuotesInvert");
		
		yield return new WaitForSeconds(1.3f);
		myEQInvert.SetActive(false);
		ExecuteInvertScreen();
		GetComponent<AudioSource>().clip = flipEffectSound;
		GetComponent<AudioSource>().Play();
		
		
		/// Play MOVEMENT AGAIN!!
		foreach(PlatformerBunnyMovement o in movingObjects)
        {
            o.RemoveDisruptor(this);
        }
	}
	
	void ExecuteInvertScreen(){
		// Turning the camera 180 degrees about Y and placing it at z = 10 makes it face the scene
		// from the opposite side, so left and right appear swapped.
		myMainCamera.transform.Rotate(0, 180, 0);
		myMainCamera.transform.position = new Vector3(myMainCamera.transform.position.x, myMainCamera.transform.position.y, 10);
		
		GameObject myNumberOfBunniesNeeded = GameObject.Find("NumberOfBunniesNeeded");
		myNumberOfBunniesNeeded.transform.Rotate(myNumberOfBunniesNeeded.transform.rotation.x, 180, myNumberOfBunniesNeeded.transform.rotation.z);
		
		// The light is found again by name, which replaces the field's value, and gets the same
		// 180-degree Y turn as the camera.
		myDirectionalLight = GameObject.Find("Directional light");
		myDirectionalLight.transform.Rotate(0, 180, 0);
		
		invertScreenDone = true;
	}
	
	///////// FLIP SCREEN ///////// 
	 void FlipScreen(){
		StartCoroutine(StartFlipScreen());
	}
 
	/// <summary>
	/// Uses the same 0.5 s + 1.3 s quote-card timing as the invert event. The flip is then applied
	/// and the walkers resume.
	/// </summary>
	IEnumerator StartFlipScreen(){
		myEQFlip.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		myEQFlip.GetComponent<Animation>().Play("anim__EventQuotesFlip");
		
		yield return new WaitForSeconds(1.3f);
		myEQFlip.SetActive(false);
		ExecuteFlipScreen();
		GetComponent<AudioSource>().clip = flipEffectSound;
		GetComponent<AudioSource>().Play();
	
		/// Play MOVEMENT AGAIN!!
		foreach(PlatformerBunnyMovement o in movingObjects)
        {
            o.RemoveDisruptor(this);
        }
	}
	
	void ExecuteFlipScreen(){
		
		print ("Executing screen flip");
		// A 180-degree turn about Z shows the level upside down, and the canvas gets the same
		// turn. Rotate is relative, so a second call would turn both back; screenFlipDone stops
		// StartRMEvent from queuing the flip again.
		myMainCamera.transform.Rotate(0, 0, 180);
		
		myUICanvas.transform.Rotate(0, 0, 180);
		
		screenFlipDone = true;
	}
	
	///////// SHAKE DEVICE ///////// 
	void ShakeDevice(){
		// These two events clear the pause and release the walkers the intro held.
		GameState.Instance.isPaused = false;
		foreach(PlatformerBunnyMovement o in movingObjects) o.RemoveDisruptor(this);
	}
	
	///////// INK SPLASH ///////// 
	void InkSplash(){
		GameState.Instance.isPaused = false;
		foreach(PlatformerBunnyMovement o in movingObjects) o.RemoveDisruptor(this);
	}
	
	///////// FALLING DANGER ///////// 
	void FallingDanger(){
		// Spawns the danger at the world origin and releases the walkers straight away, with no
		// animation wait.
		GameObject tmpFallingDanger = Instantiate(myFalingDanger, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		
		/// Play MOVEMENT AGAIN!!
		foreach(PlatformerBunnyMovement o in movingObjects)
        {
            o.RemoveDisruptor(this);
        }
	}
	
	///////// HIDDEN DANGER ///////// 
	void HiddenDanger(){
		StartCoroutine(ShowHiddenDanger());
	}
	
	/// <summary>
	/// Reveals the dangers one at a time, each with a smoke puff at its spot and 0.5 s between
	/// them. Walkers resume after 0.5 s times the array length, e.g. 2 s for four dangers; an empty
	/// array releases them at once.
	/// </summary>
	IEnumerator ShowHiddenDanger(){
		// The flag is set before the reveal starts, so a StartRMEvent call made during the reveal
		// will not queue it again.
		hiddenDangerShown = true;
		
		for(int i = 0; i < myHiddenDagers.Length; i++){
			myHiddenDagers[i].gameObject.SetActive(true);
			Instantiate(mySmokePoff, myHiddenDagers[i].transform.position, myHiddenDagers[i].transform.rotation);
			// Only an object named exactly DuckFlock is also sent StartTheCoroutine. That object
			// must have a receiver for it, or Unity logs an error.
			if(myHiddenDagers[i].name == "DuckFlock") myHiddenDagers[i].SendMessage("StartTheCoroutine");
			yield return new WaitForSeconds(0.5f);
		}
		
		/// Play MOVEMENT AGAIN!!
		foreach(PlatformerBunnyMovement o in movingObjects)
        {
            o.RemoveDisruptor(this);
        }
	}
	
	/// <summary>
	/// Instant variant: activates every danger with no smoke, no delay and no walker release.
	/// </summary>
	void ExecuteShowHiddenDanger(){
		hiddenDangerShown = true;
		
		for(int i = 0; i < myHiddenDagers.Length; i++){
			myHiddenDagers[i].gameObject.SetActive(true);
		}
	}
	
	///////// CAGE GOAL ///////// 
	void HatGoalCaged(){
		StartCoroutine(StartHatGoalCaged());
	}
	
	/// <summary>
	/// Locks the cage at once and shows the key with a tinted smoke puff 0.75 s later. The walkers
	/// are freed 0.5 s after that, 1.25 s in all.
	/// </summary>
	IEnumerator StartHatGoalCaged(){
		hatGoalCagedDone = true;
		
		// Needs an object named HatCage with a HatGoalCage component, or this line throws.
		HatGoalCage myHatGoalCage = GameObject.Find("HatCage").GetComponent<HatGoalCage>();
		myHatGoalCage.SendMessage("LockCage");
		
		yield return new WaitForSeconds(0.75f);
		myHatCageKey.SendMessage("KeyOn");
		
		GameObject tempSmokePoof = Instantiate(mySmokePoff, myHatCageKey.transform.position, myHatCageKey.transform.rotation) as GameObject;
		tempSmokePoof.GetComponent<SpriteRenderer>().color = new Color(0.22f, 0.44f, 0.73f, 1.0f);
		
		yield return new WaitForSeconds(0.5f);
		
		/// Play MOVEMENT AGAIN!!
		foreach(PlatformerBunnyMovement o in movingObjects)
        {
            o.RemoveDisruptor(this);
        }
	}
	
	/// <summary>
	/// Runs the same lock and key steps with no wait, no smoke and no walker release.
	/// </summary>
	void ExecuteGoalCage(){
		print("Locking cage");
		hatGoalCagedDone = true;
		
		HatGoalCage myHatGoalCage = GameObject.Find("HatCage").GetComponent<HatGoalCage>();
		myHatGoalCage.SendMessage("LockCage");
		
		myHatCageKey.SendMessage("KeyOn");
	}
	
	///////// HATS SWITCH ------ THE HAT WITH THE STRING ///////// 
	void HatsSwitch(){
		StartCoroutine(StartHatsSwitch());
	}
	
	/// <summary>
	/// Both hats scale down. One second later ExecuteHatsSwitch moves them, puffs appear at the new
	/// spots and both hats scale back up. HatNumberFlip turns 1 s after that and the walkers
	/// resume, 2 s after the event fired.
	/// </summary>
	IEnumerator StartHatsSwitch(){
		Spawner mySpawnHat = GameObject.Find("HatSpawner").GetComponent<Spawner>();
		GameObject myGoalHat = GameObject.Find("HatGoal");
			
		mySpawnHat.GetComponent<Animation>().Play("anim_HatScaleDown");
		myGoalHat.GetComponent<Animation>().Play("anim_HatScaleDown");
		
		GetComponent<AudioSource>().clip = hatsDisappearingSound;
		GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(1f);
		GetComponent<AudioSource>().clip = hatsAppearingSound;
		GetComponent<AudioSource>().Play();
		// This runs after the scale-down wait, so the hats move while they are shrunk.
		ExecuteHatsSwitch();

		GameObject tempSmokePoof01 = Instantiate(mySmokePoff, mySpawnHatNewPosition.transform.position, mySpawnHatNewPosition.transform.rotation) as GameObject;
		tempSmokePoof01.GetComponent<SpriteRenderer>().color = new Color(1f, 0.56f, 0.59f, 1.0f);
		
		GameObject tempSmokePoof02 = Instantiate(mySmokePoff, myGoalHatNewPosition.transform.position, myGoalHatNewPosition.transform.rotation) as GameObject;
		tempSmokePoof02.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.56f, 1f, 1.0f);

		mySpawnHat.GetComponent<Animation>().Play("anim_HatScaleUp");
		myGoalHat.GetComponent<Animation>().Play("anim_HatScaleUp");

		yield return new WaitForSeconds(1f);
		
		HatNumberFlip hnf = FindObjectOfType(typeof(HatNumberFlip)) as HatNumberFlip;
		// A HatNumberFlip must be in the scene. Otherwise hnf is null, this line throws, and the
		// release loop below never runs.
		hnf.ChangeRotation();
		
		/// Play MOVEMENT AGAIN!!
		foreach(PlatformerBunnyMovement o in movingObjects)
        {
            o.RemoveDisruptor(this);
        }
	}
	
	void ExecuteHatsSwitch(){
 		Spawner mySpawnHat = GameObject.Find("HatSpawner").GetComponent<Spawner>();
		GameObject myGoalHat = GameObject.Find("HatGoal");
		
		/// Set the new position for the HAT SPAWN
		mySpawnHat.transform.position = new Vector3(mySpawnHatNewPosition.transform.position.x, mySpawnHatNewPosition.transform.position.y, mySpawnHatNewPosition.transform.position.z);
		// Rotate adds the marker's angles to the spawner's current rotation instead of copying
		// them. The result matches the marker's rotation only when the spawner starts unrotated.
		mySpawnHat.transform.Rotate(mySpawnHatNewPosition.transform.eulerAngles.x, mySpawnHatNewPosition.transform.eulerAngles.y, mySpawnHatNewPosition.transform.eulerAngles.z); 
		
		float tempYRotation = mySpawnHatNewPosition.transform.eulerAngles.y;
		// Rounding to two decimals absorbs float noise in eulerAngles: 179.9999 × 100 = 17999.99,
		// which rounds to 18000 and divides back to exactly 180. Any angle other than 0 or 180
		// leaves spawnDirection unchanged.
		tempYRotation = Mathf.Round (tempYRotation * 100f)/100f;
		
		if(tempYRotation == 180f){
			mySpawnHat.spawnDirection = Spawner.SpawnDirection.LEFT;
		}
		
		if(tempYRotation == 0f){
			mySpawnHat.spawnDirection = Spawner.SpawnDirection.RIGHT;
		}
		
		/// Set the new position for the HAT GOAL
		myGoalHat.transform.position = new Vector3(myGoalHatNewPosition.transform.position.x, myGoalHatNewPosition.transform.position.y, myGoalHatNewPosition.transform.position.z);
		myGoalHat.transform.Rotate(myGoalHatNewPosition.transform.eulerAngles.x, myGoalHatNewPosition.transform.eulerAngles.y, myGoalHatNewPosition.transform.eulerAngles.z);
		// The spawner test reads the marker's angle, but this test reads the goal's own angle
		// after its relative turn. At 180 the bunnies-needed counter is turned as well.
		float tmpYRot = myGoalHat.transform.eulerAngles.y;
		tmpYRot = Mathf.Round (tmpYRot * 100f)/100f;
		
		if(tmpYRot == 180f){
			GameObject myNumberOfBunniesNeeded = GameObject.Find("NumberOfBunniesNeeded");
			myNumberOfBunniesNeeded.transform.Rotate(myNumberOfBunniesNeeded.transform.rotation.x, 180, myNumberOfBunniesNeeded.transform.rotation.z);
		}
		
		hatSwitchDone = true;
	}
}

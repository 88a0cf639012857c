/*
 * Tracks the order in which treats are caught against a required sequence and mirrors it on two
 * indicator rows, one on the HUD and one on the win screen. A catch enters through OnPickupCaught,
 * which starts a coroutine. The coroutine registers the catch at once (sequence check, chain
 * sounds, breaking or completing the chain). After a trail has flown to the indicator slot, it
 * lights the indicators through CatchPickup. State lives in currentSequence and the isPUChained
 * and isChainBroken flags. Completion and failure are announced by SendMessage on this GameObject,
 * which also reaches this class's own handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class PickupManager : MonoBehaviour {
	static PickupManager m_instance;
	/// <summary>
	/// The required order. Each type may appear at most once, because SetupIndicators adds it as a
	/// dictionary key and Dictionary.Add throws on a duplicate.
	/// </summary>
	public SequentialPickup.Type[] targetSequence;
	/// <summary>
	/// Every registered catch is appended here in catch order, including out-of-sequence treats and
	/// catches beyond the target length.
	/// </summary>
	public List<SequentialPickup.Type> currentSequence;
	[HideInInspector]
	public Dictionary<SequentialPickup.Type, Transform> indicators;
	Dictionary<SequentialPickup.Type, Transform> winIndicators;
	public Transform UIPickupContainer;
	public Transform UIWinScreenPickupContainer;
	public Transform blackberryIndicator;
	public Transform blueberryIndicator;
	public Transform cherryIndicator;
	public Transform raspberryIndicator;
	public Transform strawberryIndicator;
	public Transform lollipopIndicator;
	public Transform bigLollipopIndicator;
	public Transform pinkCandyIndicator;
	public Transform redCandyIndicator;
	public Transform caramelIndicator;
	public Transform keyIndicator;
	
	/// <summary>
	/// The HUD slot for index i sits at local x = leftMargin + i * spacing and y 20; for example,
	/// slot 2 is at x = 79.5 + 2 * 57.5 = 194.5.
	/// </summary>
	public float leftMargin = 79.5f;
	public float spacing = 57.5f;
	public float scalePU;
	public float scaleWinScreenPU;
	/// <summary>
	/// Delay between spawning a trail and starting to move it.
	/// </summary>
	float spawnTime = 0.25f;
	/// <summary>
	/// Stagger between win-screen indicators; slot i appears after waitingTime * (i + 1).
	/// </summary>
	float waitingTime = 0.5f;
	public float trailTime = 2f;
	public ChainController winScreenChainController;
	public PUPieController pickUpPieController;
	public AudioClip aud_ChainOn;
	public AudioClip aud_ChainOn1;
	public AudioClip aud_ChainOnKey;
	public AudioClip aud_BreakChain;
	public AudioClip aud_BreakChain1;
	public AudioClip aud_BreakChain2;
	public AudioClip aud_ChainComplete;
	
	/// <summary>
	/// Set once the whole target sequence has been matched; a mismatch clears it again.
	/// </summary>
	public bool isPUChained = false;
	/// <summary>
	/// Set on the first mismatch and never cleared in this class; from then on, catches gray out
	/// their indicators instead of lighting them.
	/// </summary>
	public bool isChainBroken = false;
	public bool isComingBackFromPortal;
	
	public Portal myPortal;
	
	Dictionary<SequentialPickup.Type, Transform> indicatorTemplates;
	Dictionary<SequentialPickup.Type, Transform> pickupObjects;
	public Transform pickupTrailWinScreen;
	public Transform pickupTrail;
	List<GameObject> previousTreat;
	/// <summary>
	/// A trail kept after a catch while the chain is complete. It is destroyed on portal touch,
	/// level complete or level lost.
	/// </summary>
	GameObject sparkle;
	
	/// <summary>
	/// Ensures the achievement update in OnPickupSequenceFailed runs only once per instance.
	/// </summary>
	bool isOrderBroken = false;
	
	/// <summary>
	/// Logs an error when no instance has been created yet but still returns the null value.
	/// </summary>
	public static PickupManager Instance {
		get {
			if(m_instance == null) {
				Debug.LogError("Attempting to access PickUp Manager before it's been created.");
			}
			return m_instance;
		}
	}
	
	/// <summary>
	/// Later registrations of the same type overwrite earlier ones. CatchPickup uses this map to
	/// tell the next needed pickup OnBeingNext.
	/// </summary>
	public void RegisterPickup(SequentialPickup.Type type, Transform transform) {
		pickupObjects[type] = transform;
	}
	
	/// <summary>
	/// SetupIndicators runs here, so the rows are parented to the UIPickupContainer assigned in the
	/// inspector, before Start replaces that field with the Panel_Game lookup.
	/// </summary>
	void Awake () {
		if(m_instance != null) {
			Debug.LogError("More than one copy of PickUp Manager exists.");
		}
		
		m_instance = this;
		
		indicatorTemplates = new Dictionary<SequentialPickup.Type, Transform>();
		indicators = new Dictionary<SequentialPickup.Type, Transform>();
		winIndicators = new Dictionary<SequentialPickup.Type, Transform>();
		currentSequence = new List<SequentialPickup.Type>();
		pickupObjects = new Dictionary<SequentialPickup.Type, Transform>();
		
		indicatorTemplates.Add(SequentialPickup.Type.Blackberry, blackberryIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Blueberry, blueberryIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Cherry, cherryIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Raspberry, raspberryIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Strawberry, strawberryIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Lollipop, lollipopIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.BigLollipop, bigLollipopIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.PinkCandy, pinkCandyIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.RedCandy, redCandyIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Caramel, caramelIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Key, keyIndicator);

		SetupIndicators();
	}
	
	// Use this for initialization
	void Start () {
		myPortal = FindObjectOfType(typeof(Portal)) as Portal;
	    UIPickupContainer = GameObject.Find("Panel_Game").transform;
	}
	
	void SetupIndicators() {
		// For each slot, one template is cloned twice: one copy for the HUD row and one for the
		// win-screen row, which starts hidden.
		for(var i = 0; i < targetSequence.Length; i++) {
			Transform template = indicatorTemplates[targetSequence[i]];
			Transform instance = Instantiate(template) as Transform;
			Transform winInstance = Instantiate(template) as Transform;

			// With worldPositionStays true, the world position is kept on parenting; the
			// localPosition set two lines later then overrides it.
			instance.SetParent(UIPickupContainer, true);
			instance.localScale = new Vector3(scalePU, scalePU, scalePU);
			instance.localPosition = new Vector2(leftMargin + (i * spacing), 20);
			indicators.Add(targetSequence[i], instance);
		
			
			pickUpPieController.AddIndicator(instance.gameObject, i);
			
			winInstance.SetParent(UIWinScreenPickupContainer);

			winIndicators.Add(targetSequence[i], winInstance);
			winInstance.GetComponent<UIPickupIndicator>().Hide();
			winInstance.localScale = new Vector3(scaleWinScreenPU, scaleWinScreenPU, scaleWinScreenPU);
			
			if(winScreenChainController) { 
				winScreenChainController.AddIndicator(winInstance.gameObject, i);
			}

		}
		if(pickUpPieController) {
			// Places the pie marker at slot 0, the first treat needed.
			pickUpPieController.SetPosition (0);
			//We don't need any kind of animate when pick up are set up, cause player can't open menu until the end of first pick up trail
		}
	}
	
	/// <summary>
	/// Registers the catch before any waiting, so the sequence check and sounds happen at the
	/// moment of the catch. The trail then waits spawnTime and lerps toward the slot over
	/// trailTime; with trailTime 2, it is halfway after 1 s. Only then does CatchPickup light the
	/// indicator.
	/// </summary>
	IEnumerator AnimatePickupTrail(SequentialPickup pickup) {
		Transform trail = Instantiate(pickupTrail, pickup.transform.position, Quaternion.identity) as Transform;
		Vector3 startPosition = pickup.transform.position;
		// A treat outside the sequence has no slot: its trail stays where it was caught.
		Vector3 endPosition = indicators.ContainsKey(pickup.type) ? indicators[pickup.type].transform.position : startPosition;

		RegisterPickupCaught(pickup.type);

		yield return new WaitForSeconds(spawnTime);
		
		float animationTime = 0;

		while(animationTime < trailTime) {
			trail.position = Vector3.Lerp(startPosition, endPosition, animationTime / trailTime);
			animationTime += Time.deltaTime;
			yield return null;
		}
		
		CatchPickup(pickup.type);
		// The trail is kept as sparkle only while the chain is complete and the level is not yet
		// over; otherwise it is destroyed.
		if(!isPUChained || GameState.Instance.levelComplete) {
			Destroy(trail.gameObject);
		} else {
			sparkle = trail.gameObject;
		}
	}

	public void OnTouchPortal() {
		if(sparkle!=null){
			Destroy(sparkle);
		}
	}
	
	public void OnPickupCaught(SequentialPickup pickup) {
		// Started by name, so it can take only this single argument and can be stopped with
		// StopCoroutine by the same name.
		StartCoroutine("AnimatePickupTrail", pickup);
	}
	
	public void RegisterPickupCaught(SequentialPickup.Type type) {
		currentSequence.Add(type);
		GameState.Instance.TreatsCount++;

		// Catches past the target length are counted but not checked; with a length of 3, the
		// fourth catch skips checkMatchingSequence.
		if(currentSequence.Count <= targetSequence.Length) {
			checkMatchingSequence(type);
		}
	}
	
	/// <summary>
	/// Handles three cases: an untracked type, an intact chain and a broken chain.
	/// </summary>
	public void CatchPickup(SequentialPickup.Type type) {
		// A treat outside the sequence has no indicator to light; its catch has broken the chain
		// (unless the sequence was already complete).
		if(!indicators.ContainsKey(type)) {
			if(isChainBroken)
				SendMessage("OnPickupSequenceFailed", SendMessageOptions.DontRequireReceiver);
			return;
		}
		if(!isChainBroken){
			// The final catch of a full chain has already set isPUChained in RegisterPickupCaught.
			// It therefore skips TurnOn and the next-pickup lookup, which would otherwise index
			// targetSequence at its length.
			if(!isPUChained){
				indicators[type].SendMessage("TurnOn");
			}
			indicators[type].GetComponent<Animation>().Play("anim_PUCaught");
			winIndicators[type].GetComponent<UIPickupIndicator>().TurnOn();

			if(!isPUChained){
				if(pickUpPieController) {
					pickUpPieController.SetPosition (currentSequence.Count);
				}
 				// currentSequence.Count is the index of the next needed type; after two correct
 				// catches, targetSequence[2]'s pickup is told OnBeingNext.
 				if(pickupObjects.ContainsKey(targetSequence[currentSequence.Count])
               	&& pickupObjects[targetSequence[currentSequence.Count]] != null) {  
					pickupObjects[targetSequence[currentSequence.Count]].SendMessage("OnBeingNext");
				}
			}	
		}else{
			// On a broken chain, both rows show the catch grayed, and failure is announced again
			// on every such catch.
			indicators[type].SendMessage("TurnOnGray");
			indicators[type].GetComponent<Animation>().Play("anim_PUCaught");
			winIndicators[type].GetComponent<UIPickupIndicator>().grayedOut = true;
			winIndicators[type].GetComponent<UIPickupIndicator>().TurnOn();
			SendMessage("OnPickupSequenceFailed", SendMessageOptions.DontRequireReceiver);
		}
	
		// Announces completion, then lets the portal check whether it is in play.
		if(currentSequence.Count == targetSequence.Length && isPUChained) {
			SendMessage("OnPickupSequenceCompleted", SendMessageOptions.DontRequireReceiver);
			if(myPortal!=null){
				myPortal.CheckIfPortalInGame();
			}

		}	
	}
	
	IEnumerator WaitShowAnimate(float waitingTime, Transform indicator, bool animate) {
		yield return new WaitForSeconds(waitingTime);

		int levelIndex = Application.loadedLevel;
		
		// The indicator is shown only when the loaded scene index is above 1; pulsing is sent
		// regardless.
		if(levelIndex > 1)
			indicator.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		
		if(animate){
			indicator.SendMessage("Pulse", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	/// <summary>
	/// Shows the win screen's indicators one after another, waitingTime apart; the caught ones
	/// pulse.
	/// </summary>
	public void AnimateWinIndicators(){
		for(int i = 0; i < targetSequence.Length; i++) {
			// With waitingTime 0.5 and three slots, indicators appear at 0.5 s, 1.0 s and 1.5 s;
			// those whose type was ever caught also pulse.
			StartCoroutine(WaitShowAnimate(waitingTime * (i + 1), winIndicators[targetSequence[i]], currentSequence.Contains(targetSequence[i])));
		}
	}
	
	void OnLevelComplete(){
		AnimateWinIndicators();
		if(sparkle)
			Destroy(sparkle);
	}

	void OnLevelLost() {
		if(sparkle)
			Destroy(sparkle);
	}
	void OnPickupSequenceCompleted() {
		if(pickUpPieController) {
			pickUpPieController.WinState();
		}
	}
	
	/// <summary>
	/// Moves the pie to its lose state every time this message arrives, but updates the achievement
	/// only on the first failure.
	/// </summary>
	void OnPickupSequenceFailed() {
		// Loose
		Debug.Log("Sequence failed yeah");
		pickUpPieController.LoseState();
		if(!isOrderBroken){
			SocialAchievementSystem slac = FindObjectOfType(typeof(SocialAchievementSystem)) as SocialAchievementSystem;
			slac.SendMessage("UpdateBreakingBadAchievement");
			isOrderBroken = true;
		}
	}
	
	/// <summary>
	/// Compares the whole caught prefix with the target on each call. For example, target [Cherry,
	/// Key] against caught [Cherry, Blueberry] mismatches at index 1. While the count stays within
	/// the target length, each later catch finds the same mismatch again, so it repeats
	/// setSequenceHasFailed and a break sound.
	/// </summary>
	void checkMatchingSequence(SequentialPickup.Type type) {
		for (int i = 0; i < currentSequence.Count; i++) {
			if (currentSequence[i] != targetSequence[i]) {
			
				Debug.Log("Sequence failed!");
				FindObjectOfType<Goal>().setSequenceHasFailed();
				Debug.Log("Set to Sequence Has Failed");
				
				// The integer Range excludes its maximum, so this yields 0, 1 or 2, one per break
				// clip.
				int randomBreakChainSoundIndex = UnityEngine.Random.Range(0, 3);
				if(randomBreakChainSoundIndex == 0){
					this.GetComponent<AudioSource>().PlayOneShot(aud_BreakChain);
				}else if(randomBreakChainSoundIndex == 1){
					this.GetComponent<AudioSource>().PlayOneShot(aud_BreakChain1);
				}else if(randomBreakChainSoundIndex == 2){
					this.GetComponent<AudioSource>().PlayOneShot(aud_BreakChain2);
				}
				isPUChained = false;
				isChainBroken = true;
				// Returning here skips the chain-on and chain-complete sounds and keeps
				// isPUChained false.
				return;
			}
		}

		//playing sound
		if(!isComingBackFromPortal && !isChainBroken && type != SequentialPickup.Type.Key){
			int rand = UnityEngine.Random.Range(0, 2);
			if(rand == 0) {
				this.GetComponent<AudioSource>().PlayOneShot(aud_ChainOn);
			}else if(rand == 1){
				this.GetComponent<AudioSource>().PlayOneShot(aud_ChainOn1);
			}
		}else if(!isComingBackFromPortal && !isChainBroken && type == SequentialPickup.Type.Key){ 
			this.GetComponent<AudioSource>().PlayOneShot(aud_ChainOnKey);
		}
		
		// A full match marks the chain complete; the completion sound is also muted when returning
		// from the portal.
		if(currentSequence.Count == targetSequence.Length) {
			if(!isComingBackFromPortal) {
				this.GetComponent<AudioSource>().PlayOneShot(aud_ChainComplete);
			}
			isPUChained = true;
		}
	}
}

/*
 * Reacts to pickup messages by playing a per-item animation on the hopping bunny's Animator and
 * halting forward movement for a fixed time. OnPickup maps the pickup's trigger string to an
 * Animator trigger and a pause length, and PauseMovement zeroes and then restores the movingSpeed
 * of the PlatformerBunnyMovement taken from this object in Start.
 */
using UnityEngine;
using System.Collections;

public class BunnyAnimatePickup : MonoBehaviour {
	
	// Visual - Animation
	private Animator anim;
	public HopBunny hopBunny;
	
	public AudioClip gettingKey;
	
	public PlatformerBunnyMovement _linearMovement;
	
	// Use this for initialization
	void Start () 
	{
		anim = GetComponentInChildren<Animator>();
		// Replaces any inspector value with the PlatformerBunnyMovement on this same object, which
		// PauseMovement depends on.
		_linearMovement = this.GetComponent<PlatformerBunnyMovement>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnPickup(Pickup pickup)
	{
		// Trigger strings that match no branch leave the bunny untouched.
		if(pickup.bunnyAnimationTrigger == "TriggerStrawberry")
		{
			// While the isFalling Animator bool is set the pickup is ignored, with no animation
			// and no pause; every branch repeats this check.
			if(hopBunny.hoppingBunnyAnimation.GetBool("isFalling"))
			{
			
			}
			else
			{
				hopBunny.hoppingBunnyAnimation.SetTrigger("TriggerStrawberry");
				StartCoroutine(PauseMovement(1.5f));
			}
		}
		else if(pickup.bunnyAnimationTrigger == "TriggerCandy")
		{
			if(hopBunny.hoppingBunnyAnimation.GetBool("isFalling"))
			{
			
			}
			else
			{
				// The TriggerCandy pickup fires a differently named Animator trigger,
				// TriggerBigLolly.
				hopBunny.hoppingBunnyAnimation.SetTrigger("TriggerBigLolly");
				StartCoroutine(PauseMovement(2f));
			}
		}
		else if(pickup.bunnyAnimationTrigger == "TriggerCherry")
		{
			if(hopBunny.hoppingBunnyAnimation.GetBool("isFalling"))
			{
			
			}
			else
			{
				hopBunny.hoppingBunnyAnimation.SetTrigger("TriggerCherry");
				StartCoroutine(PauseMovement(1.5f));
			}
		}
		else if(pickup.bunnyAnimationTrigger == "TriggerCandyPink")
		{
			if(hopBunny.hoppingBunnyAnimation.GetBool("isFalling"))
			{
			
			}
			else
			{
				hopBunny.hoppingBunnyAnimation.SetTrigger("TriggerCandyPink");
				StartCoroutine(PauseMovement(2f));
			}
		}
		else if(pickup.bunnyAnimationTrigger == "TriggerCaramel")
		{
			if(hopBunny.hoppingBunnyAnimation.GetBool("isFalling"))
			{
			
			}
			else
			{
				hopBunny.hoppingBunnyAnimation.SetTrigger("TriggerCaramel");
				StartCoroutine(PauseMovement(2f));
			}
		}
		else if(pickup.bunnyAnimationTrigger == "TriggerRaspberry")
		{
			if(hopBunny.hoppingBunnyAnimation.GetBool("isFalling"))
			{
			
			}
			else
			{
				hopBunny.hoppingBunnyAnimation.SetTrigger("TriggerRaspberry");
				StartCoroutine(PauseMovement(1.5f));
			}
		}
		else if(pickup.bunnyAnimationTrigger == "TriggerPurpleLollipop")
		{
			if(hopBunny.hoppingBunnyAnimation.GetBool("isFalling"))
			{
			
			}
			else
			{
				hopBunny.hoppingBunnyAnimation.SetTrigger("TriggerPurpleLollipop");
				StartCoroutine(PauseMovement(2f));
			}
		}
		
		else if(pickup.bunnyAnimationTrigger == "TriggerKey")
		{
			if(hopBunny.hoppingBunnyAnimation.GetBool("isFalling"))
			{
			
			}
			else
			{
				hopBunny.hoppingBunnyAnimation.SetTrigger("TriggerKey");
				StartCoroutine(PauseMovement(1.8f));
			}
		}
		
	}
	
	/// <summary>
	/// Each call runs on its own, so with overlapping pickups the first pause to finish restores
	/// speed while a later one is still waiting; speed goes back to the fixed 2.8, not to its
	/// earlier value.
	/// </summary>
	IEnumerator PauseMovement(float length)
	{
		_linearMovement.movingSpeed = 0;
		yield return new WaitForSeconds(length);
		_linearMovement.movingSpeed = 2.8f;
	}
}

/*
 * Launches the player on entering the trigger, playing the bounce sound and animation once per
 * entry.
 */
using UnityEngine;

public class Trampoline : MonoBehaviour {
	
	public float disruptTime = 1;
	
	public float jumpPower;
	
	public AudioClip aud_JumpTrampoline;
	
	public bool disrupt = false;
	
	private bool hasPlayed = false;
	
	private Animator animBouncyBall;
	
	// Use this for initialization
	void Start () 
	{
		animBouncyBall = GetComponentInChildren<Animator>();	
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
		{
			
			other.GetComponent<FallController>().isFIrstTime = true;
			
			if(hasPlayed == false)
			{
				GetComponent<AudioSource>().PlayOneShot(aud_JumpTrampoline);
				
				hasPlayed = true;
				
				animBouncyBall.SetTrigger("TriggerBounce");
			}
			
			// jumpPower along the trampoline's local up, turned into world space with its rotation
			// and scale, so a tilted trampoline throws sideways; the velocity is replaced, not
			// added to.
			Vector3 v = transform.localToWorldMatrix.MultiplyVector (new Vector3(0,jumpPower,0));
			Debug.Log ("Impulse: "+v);
			other.GetComponent<Rigidbody2D> ().velocity = v;
			if(disrupt){
				other.SendMessage ("Disrupt", disruptTime);
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
		{		
			hasPlayed = false;
		}
	}
}

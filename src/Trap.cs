/*
 * Routes every trigger stay, trigger enter and collision enter through OnCollider by SendMessage,
 * so any component on this object with an OnCollider method reacts too. For the player it fires
 * the trap animation and achievement messages, and any colliding object then gets OnTouchTrap with
 * this trap.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Collider2D))]
public class Trap : MonoBehaviour {
	public GameObject debugLatestObjectOnTrap;
	
	public AudioClip capturedBunny;
	
	public GameObject smokePoof;
	
	public bool isElectricWire = false;
	
	public bool isHedgehog = false;
	
	public bool isCrocodile = false;
	
	private Animator animTrap;
	private ScreenFader DeathFader;
	
	// Use this for initialization
	void Start () 
	{
		// Looks the object up by name in the scene; GameObject.Find only returns active objects.
		smokePoof = GameObject.Find("SmokePoof").gameObject;
		animTrap = GetComponentInChildren<Animator>();
	}
	
	public void OnCollider(GameObject other){
		// Keeps a disabled trap from reacting.
		if(!enabled)
			return;
		if(other == null) 
			return;

		if(other.tag == "Player"){
			debugLatestObjectOnTrap = other;

			if(animTrap != null)
			{
				animTrap.SetTrigger("TriggerInTrap");
			}
			
			if(isElectricWire)
			{
				// Throws if no SocialAchievementSystem exists in the scene.
				SocialAchievementSystem socialAchievement = FindObjectOfType(typeof(SocialAchievementSystem)) as SocialAchievementSystem;
				
				socialAchievement.SendMessage("UnlockGettingElectrocutedAchievement");
				socialAchievement.SendMessage("UpdateNotSoInfamousAchievement");
			}
			
			if(isHedgehog)
			{
				SocialAchievementSystem socialAchievement = FindObjectOfType(typeof(SocialAchievementSystem)) as SocialAchievementSystem;
				
				socialAchievement.SendMessage("UnlockGetHitHedgehogAchievement");
			}
		}
		other.SendMessage("OnTouchTrap", this, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Fires every physics step while the player stays inside, so the animation trigger and
	/// achievement messages repeat each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		this.SendMessage("OnCollider",other.gameObject);
	}
	void OnTriggerEnter2D(Collider2D other){
		this.SendMessage("OnCollider",other.gameObject);
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		
		this.SendMessage("OnCollider",collision.gameObject);
	}
	
	IEnumerator StartSmokePoof()
	{
		smokePoof.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		smokePoof.SetActive(false);
	}

}

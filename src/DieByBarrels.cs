using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

/// <summary>
/// The boss loses one heart for each barrel that touches it. When hp reaches 0 it shrinks away and
/// reports a win.
/// </summary>
public class DieByBarrels : MonoBehaviour {

	public int hp = 2;
	public GameObject[] heartSprites;
	public GameObject gameState;
	public MapMovementManager mapRef;
	public AudioClip deathAudio;
	public int whichLevel;

	private float explodeSpeed = 0.5f;

	private int heartCounter;
	private bool dead;

	void Start()
	{
		// Passes whichLevel to the map manager when the scene starts.
		mapRef.SetCount(whichLevel);
	}

	void OnTriggerEnter2D(Collider2D other) {
		// A dead boss takes no more hits (Win is sent once).
		if(other.tag.EndsWith("Barrel") && !dead) {
			hp--;
			
			// Each hit shrinks its own heart, so two hits close together remove two.
			heartSprites[heartCounter].GetComponent<ParticleSystem>().Play();

			StartCoroutine(DestroyHeart(heartCounter++));
			// This barrel hit: falling on past him, it must not count as a miss (Barrel.Update).
			GetComponent<BossContinuations>().barrelShouldTrigger = false;
				
			// CheckDeath has to run first because it sets `dead`, which the branch below reads.
			CheckDeath();
			
			if(!dead) {
				
				//Die from barrels sound
				gameObject.GetComponent<AudioSource>().Play();

				// Only a surviving boss stops. On the killing hit the shrink and Win take over.
				SendMessage("OnStopMoving");
			}
		}
	}

	/// <summary>
	/// Destroys the heart UI
	/// </summary>
	IEnumerator DestroyHeart(int heart)
	{
		float lerpCount = 0;
		while(lerpCount < 1f)
		{
			lerpCount = lerpCount + (Time.deltaTime * explodeSpeed);
			heartSprites[heart].transform.localScale = Vector3.Lerp(new Vector3(heartSprites[heart].transform.localScale.x + 0.5f, heartSprites[heart].transform.localScale.y + 0.5f, heartSprites[heart].transform.localScale.z),new Vector3(0,0,1), lerpCount);
			yield return null;
		}
		heartSprites[heart].SetActive(false);
	}
	
	void CheckDeath() {
		if(hp <= 0) {
			dead = true;
			gameObject.GetComponent<AudioSource>().clip = deathAudio;
			gameObject.GetComponent<AudioSource>().Play();

			// The win message goes out only after the 1.5 second shrink ends, through Die.
			LeanTween.scale(this.gameObject, new Vector3(0,0,0),1.5f).setOnComplete(Die);
		}
	}
	
	void Die() {
		if(gameState != null) {
			gameState.SendMessage("Win");
		}
		Destroy(this.gameObject);
	}

}

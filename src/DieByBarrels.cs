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
		if(other.tag.EndsWith("Barrel")) {
			hp--;
			
			// heartCounter only advances when a heart's shrink finishes, so two hits close
			// together can both work on the same heart.
			heartSprites[heartCounter].GetComponent<ParticleSystem>().Play();

			StartCoroutine(DestroyHeart());
				
			// CheckDeath has to run first because it sets `dead`, which the branch below reads.
			CheckDeath();
			
			if(!dead) {
				
				//Die from barrels sound
				gameObject.GetComponent<AudioSource>().Play();

				// Only a surviving boss stops and clears barrelShouldTrigger. On the killing hit
				// the shrink and Win take over.
				SendMessage("OnStopMoving");
				GetComponent<BossContinuations>().barrelShouldTrigger = false;
			}
		}
	}

	private bool lerpingDone = false;
	private float lerpCount = 0;
	
	/// <summary>
	/// Destroys the heart UI
	/// </summary>
	IEnumerator DestroyHeart()
	{
		// The lerpingDone and lerpCount fields are shared, so every running copy of this coroutine
		// reads and changes the same state.
		while(!lerpingDone)
		{
			lerpCount = lerpCount + (Time.deltaTime * explodeSpeed);
			heartSprites[heartCounter].transform.localScale = Vector3.Lerp(new Vector3(heartSprites[heartCounter].transform.localScale.x + 0.5f, heartSprites[heartCounter].transform.localScale.y + 0.5f, heartSprites[heartCounter].transform.localScale.z),new Vector3(0,0,1), lerpCount);
			
			if(lerpCount >= 1f)
			{
				lerpingDone = true;
				heartSprites[heartCounter].SetActive(false);
				lerpCount = 0;
				heartCounter++;
			}
			yield return null;
		}
		lerpingDone = false;
		StopCoroutine(DestroyHeart());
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

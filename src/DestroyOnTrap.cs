/*
 * Handles a bunny's death once a trap reports contact. OnTouchTrap picks a sound and a visual
 * effect from the trap's name and then hands off to Die through SendMessage, with clipToPlay
 * carrying the chosen clip between them. Die plays both audio sources, removes the collider,
 * launches the body upward, fires the death animation and destroys the object five seconds later.
 */
using UnityEngine;
using System.Collections;

public class DestroyOnTrap : MonoBehaviour
{
	public AudioClip capturedBunny ;
	public AudioClip dieFromFire ;
	public AudioClip dieFromElectricity ;
	public AudioClip dieSlowMotion;
	public AudioClip crocClip;
	public AudioClip trapClip;
	public AudioClip bunnyGotHit;

	public GameObject FireEffect;
	public GameObject LightningEffect;

	public TintFlash tintEffectScript;

	public string ignoreTag;
	
	private AudioClip clipToPlay;

	public AudioSource bunnyhitSource;
	public AudioSource otherSfxSource;

	/// <summary>
	/// This is an upward velocity of 32 units per second, set on the Rigidbody2D at death so the
	/// body is thrown straight up.
	/// </summary>
	private Vector3 dieVelocity = new Vector3(0, 32, 0);

	private IEnumerator Die(){
		otherSfxSource.clip = clipToPlay;
		otherSfxSource.Play ();

		bunnyhitSource.Play ();

		// The collider is removed so that no more collisions or trap triggers reach this object
		// while the death plays out.
		Destroy(gameObject.GetComponent<Collider2D>());

		Rigidbody2D r2d = GetComponent<Rigidbody2D>();
		r2d.velocity = dieVelocity;

		Animator animator = GetComponentInChildren<Animator>();
		animator.SetTrigger("TriggerDeath");

		yield return new WaitForSeconds(5);
		Destroy(gameObject);
	}

	/// <summary>
	/// Traps tagged with ignoreTag are skipped. Names are checked in order, so the first match
	/// wins: a name with both "Fire" and "Trap" gets the fire effects. Sent by a Trap or an
	/// ElectricWire.
	/// </summary>
	void OnTouchTrap (Component trap) {

		if (trap.tag == ignoreTag) { return; }

		clipToPlay = capturedBunny;

		if ( trap.name.Contains("Fire")){
			clipToPlay = dieFromFire;
			tintEffectScript.Trigger(  0 );
			FireEffect.GetComponent<ParticleSystem>().Play();



		}
		else if ( trap.name.Contains("Electric")){
			
			tintEffectScript.Trigger(  2  );
			LightningEffect.GetComponent<ParticleSystem>().Play();
			clipToPlay = dieFromElectricity;


		}
		else if (trap.name.Contains("Truck")){
			clipToPlay = dieSlowMotion;
			GetComponent<SlowMotionDeath>().Activate();
		} else if (trap.name.Contains("Croc")){
			clipToPlay = crocClip;
		} else if (trap.name.Contains("Trap")){
			clipToPlay = trapClip;
		}
		else{
			clipToPlay = capturedBunny;
		}

		SendMessage("Die", trap.gameObject);
	}
}

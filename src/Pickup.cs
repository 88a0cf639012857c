/*
 * Runs one treat pickup in a sequence. On Start the treat is hidden, non-solid and placed on its
 * pie indicator, or on itself if the indicator is missing. About 2 seconds later it glides out to
 * its scene position, staggered by its place in PickupManager's target sequence, and becomes
 * touchable. The player touching it hides it, sends OnPickedUp and OnPickup, and destroys it after
 * its sound and, unless the chain is broken, its particle effect.
 */
using UnityEngine;
using System.Collections;
[RequireComponent(typeof(Collider2D))] 

public class Pickup : MonoBehaviour 
{
	public AudioClip pickupSound;
	public string bunnyAnimationTrigger;
	private bool caught;
	public SpriteRenderer mySpriteRenderer;
	public SpriteRenderer myPickupGlow;
	public bool isKey;
	public Transform ParticleEffectTemplate;
	private SequentialPickup seq;
	BoxCollider2D boxCollider;

	public Transform PUIndicator;
	public bool isLevelThree;

	Vector3 startingPosition;
	Vector3 finalPosition;
	void Start () 
	{
		seq = GetComponent<SequentialPickup>();
		// This replaces any inspector value with the first SpriteRenderer found on this object or
		// its children.
		mySpriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
		boxCollider = GetComponent<BoxCollider2D>();
		mySpriteRenderer.gameObject.SetActive(false);
		boxCollider.enabled = false;
		PickupManager.Instance.RegisterPickup(seq.type, transform);

		// A treat whose type is not in the target sequence has no slot on the pie: it comes out
		// where it stands.
		PickupManager.Instance.indicators.TryGetValue(seq.type, out PUIndicator);
		if(PUIndicator == null)
			PUIndicator = transform;
		PUIndicator.SendMessage("TurnOn", SendMessageOptions.DontRequireReceiver);

		startingPosition = PUIndicator.position;
		finalPosition = transform.position;

		// The treat now sits on the indicator, and MoveFromPie later moves it from
		// startingPosition to finalPosition.
		transform.position = PUIndicator.position;
		if(!isLevelThree)
		{
			// On level three nothing starts the glide here; PickUpInit has to be called from
			// outside.
			Invoke("PickUpInit",2f);
		}
	}

	public void PickUpInit()
	{
		StartCoroutine("MoveFromPie");
	}
	
	IEnumerator MoveFromPie()
	{
		yield return null;
		// IndexOf returns -1 for a type missing from the sequence, which makes the wait 0; index 2
		// waits 0.5 + 2 * 0.5 = 1.5 seconds.
		int positionInSquence = System.Array.IndexOf(PickupManager.Instance.targetSequence, seq.type);
		float waitTime = 0.5f + positionInSquence * 0.5f;
		yield return new WaitForSeconds(waitTime);
		mySpriteRenderer.gameObject.SetActive(true);
		PUIndicator.SendMessage("TurnOff", SendMessageOptions.DontRequireReceiver);
		Transform particle = Instantiate(PickupManager.Instance.pickupTrail);
		particle.position = transform.position;
		particle.SetParent(transform, true);
		float animationTime = 0.8f;
		float totalTime = 0;
		// Time is added after the yield, so the first frame draws the start position and the lerp
		// factor stays below 1 inside the loop.
		while(totalTime < animationTime)
		{
			transform.position = Vector3.Lerp(startingPosition, finalPosition, totalTime / animationTime);
			yield return null;
			totalTime += Time.deltaTime;
		}
		// Snaps to the exact end, because the loop exits before reaching a factor of 1.
		transform.position = finalPosition;
		boxCollider.enabled = true;
		// Only the first type in the target sequence is told it is next once it lands.
		if(seq.type == PickupManager.Instance.targetSequence[0])
		{
			SendMessage("OnBeingNext");
		}
		Destroy(particle.gameObject);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// caught blocks repeat triggers while the treat waits to be destroyed.
		if(caught)
			return;

		if(other.gameObject.tag == "Player")
		{
			caught = true;
			mySpriteRenderer.enabled = false;
			myPickupGlow.enabled = false;
			SendMessage("OnPickedUp",other.gameObject, SendMessageOptions.DontRequireReceiver);
			other.SendMessage("OnPickup", this, SendMessageOptions.DontRequireReceiver);
			StartCoroutine(PlayAndDestroy());
		}
	}
	
	IEnumerator PlayAndDestroy()
	{
		yield return null;
		GetComponent<AudioSource>().Play();
		if(!PickupManager.Instance.isChainBroken)
		{
			Transform pEffect = Instantiate(ParticleEffectTemplate);
			pEffect.position = transform.position;
			pEffect.SetParent(transform, true);
			GetComponent<AudioSource>().Play();
			ParticleSystem effectsParticleSystem = pEffect.GetComponent<ParticleSystem>();

			effectsParticleSystem.Play();

			// The wait lasts one particle lifetime, so destruction comes 1.4 seconds after that;
			// with a broken chain the effect is skipped and only the 1.4 seconds remain.
			yield return new WaitForSeconds(effectsParticleSystem.startLifetime);

		}

		Destroy(gameObject,1.4f);
	}
	
}

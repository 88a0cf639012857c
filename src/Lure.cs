/*
 * Drives a lure. It stays kinematic at its start position until DropLure lets physics take over.
 * Touching a Ground-tagged trigger switches the animator to landing and on-ground. LureSlip plays
 * the slip and deactivates the object after the slipping clip's length. ResetLure restores the
 * start position with zero velocity.
 */
using UnityEngine;
using System.Collections;

public class Lure : MonoBehaviour {
	private Vector3 initialPosition;
	private Rigidbody2D rigidbody2D;
	public AnimationClip slippingAnim;
	private Animator anim;

	void Start () {
		anim = GetComponentInChildren<Animator>();
		rigidbody2D = GetComponent<Rigidbody2D>();
		initialPosition = transform.position;
	}
	
	void DropLure() {
		rigidbody2D.isKinematic = false; 
		anim.SetBool("isFalling", true);

		anim.SetBool("isIdle", false);
	}
	
	void ResetLure() {
		rigidbody2D.isKinematic = true; 
		rigidbody2D.velocity = Vector2.zero;
		transform.position = initialPosition;

		anim.SetBool("isIdle", true);
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Ground") {
			LureOnGround();
		}
	}

	void LureOnGround() {
		anim.SetBool("isFalling", false);
		anim.SetTrigger("isLanding");
		anim.SetBool("isOnGround", true);
	}

	void LureSlip() {
		StartCoroutine(BeginLureSlip());
	}

	IEnumerator BeginLureSlip() {
		anim.SetBool("isOnGround", false);
		//play slipping here.
		anim.SetTrigger("isSlipping");
		yield return new WaitForSeconds(slippingAnim.length);
		gameObject.SetActive(false);
	}
}

/*
 * Fires configurable animator triggers on rest and wake messages; rest also plays the slipping
 * clip through the attached AudioSource.
 */
using UnityEngine;

public class LureAnimationController : MonoBehaviour {
	public Animator animator;
	public AudioClip hedgehogSlipping;
	
	public string restTrigger = "isSlipping";
	public string wakeTrigger = "isStandingUp";
	
	void OnRest() {
		animator.SetTrigger(restTrigger);
		
		this.GetComponent<AudioSource>().clip = hedgehogSlipping;
		this.GetComponent<AudioSource>().Play();
	}
	
	void OnWake() {
		animator.SetTrigger(wakeTrigger);
	}
}

/*
 * Fires the Animator's win or lose trigger, named in the inspector, on the OnLevelComplete or
 * OnLevelFailed message.
 */
using UnityEngine;

public class BunnyFaceAnimationController : MonoBehaviour {

	public string loseSequenceTrigger;
	public string winSequenceTrigger;

	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	
	}
	
	void OnLevelComplete() {
		animator.SetTrigger(winSequenceTrigger);
	}
	
	void OnLevelFailed() {
		animator.SetTrigger(loseSequenceTrigger);
	}
}

/*
 * Turns movement messages, such as those PathFollower sends, into Animator bools. Stopping and
 * vertical moves set the idle bool. Horizontal moves clear idle and set the movement bool. Each
 * handler also prints its direction.
 */
using UnityEngine;

public class BossAnimationController : MonoBehaviour {

	public Animator targetAnimator;

	public string idleTrigger;
	public string movementTrigger;

	// Use this for initialization
	void Start () {
		targetAnimator.SetBool(idleTrigger, true);
	}
	
	void OnStopMoving() {
		targetAnimator.SetBool(idleTrigger, true);
		print("Going Stop");
	}

	void MovingUp() {
		targetAnimator.SetBool(idleTrigger, true);
		print("Going Up");
	}
	void MovingDown() {
		targetAnimator.SetBool(idleTrigger, true);
		print("Going Down");
	}

	void MovingLeft() {
		targetAnimator.SetBool(idleTrigger, false);
		// Left and right share one bool: it is false here and true in MovingRight.
		targetAnimator.SetBool(movementTrigger, false);
		print("Going Left");
	}
	void MovingRight() {
		targetAnimator.SetBool(idleTrigger, false);
		targetAnimator.SetBool(movementTrigger, true);
		print("Going Right");
	}

}

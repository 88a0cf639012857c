/*
 * Each time the object is enabled, it snaps its local rotation to resetAngle, waits delay, then
 * tweens the local rotation to angleToRotate over timeToScale. On completion it can start another
 * rotation, deactivate or destroy the object, and send myEvent to EventReciver.
 */
using UnityEngine;
using System.Collections;

public class FlipAnimation : MonoBehaviour {
	public Vector3 angleToRotate;
    public Vector3 resetAngle;
	public float timeToScale = 0.5f;
	public LeanTweenType tweenType = LeanTweenType.linear;
	public float delay = 0.5f;
	public bool shouldRepeat;
	public bool playOnPause;


	private Vector3 orignalScale;
	public bool shouldDisable;
	public bool shoulDestroy;
	public string myEvent = "playMeTween";
	public GameObject EventReciver;
	public bool playOnActive = true;  


	// Use this for initialization
	void Start () {
	}

	void OnEnable(){
        transform.localRotation = Quaternion.Euler(resetAngle);
        StartCoroutine (setTween());
	}

	IEnumerator setTween(){
		yield return StartCoroutine (CustomRoutineHandler.WaitForRealSeconds (delay));
		playTween ();
	}

	void playTween(){
		// setUseEstimatedTime(playOnPause) makes LeanTween use real time, so the tween keeps
		// running while Time.timeScale is 0.
		LeanTween.rotateLocal (gameObject, angleToRotate, timeToScale).setOnComplete(onComplete).setUseEstimatedTime(playOnPause).setEase(tweenType);
	}

	void onComplete(){
		if (shouldRepeat) {
			// This repeat tween has no ease. It calls playTween on completion, whose tween ends in
			// onComplete again, so the chain continues while shouldRepeat stays true.
			LeanTween.rotateLocal (gameObject, angleToRotate, timeToScale).setOnComplete(playTween).setUseEstimatedTime(playOnPause);
		}

		if (shouldDisable) {
			gameObject.SetActive (false);
		}

		if (shoulDestroy) {
			Destroy (gameObject);
		}

		if (EventReciver != null) {
			// DontRequireReceiver lets myEvent name a method the receiver lacks without an error.
			EventReciver.SendMessage (myEvent, SendMessageOptions.DontRequireReceiver);
		}
	}

}

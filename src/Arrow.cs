/*
 * Turns this object about its local z axis with coroutines that set the angle each frame.
 * DoMoveAngle eases to an angle over rotationTime, Spin turns clockwise at spinSpeed for a minimum
 * time and then stops exactly at a target, and AccelerometerControl follows device tilt. Setting
 * the public spin flag makes Update start one spin toward 180 degrees.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Arrow : MonoBehaviour {

	public bool spin;
	public float rotationTime = 0.5f;
	public float spinSpeed = 540; //Spin 1.5 rotation in 1s
	public float sequenceSpinTime = 2f; //Time to spin for victory

	IEnumerator DoMoveAngle(float angle) {
		Vector3 angles = transform.localEulerAngles;
		float rotation = angles.z;
		float animationTime = 0;
		
		if(angle > rotation) {
			angle -= 360f;
		}
		
		while(animationTime < rotationTime) {
			float stepAngle = Mathf.LerpAngle(rotation, angle, animationTime / rotationTime);
			animationTime += Time.deltaTime;
			angles.z = stepAngle;
			transform.localEulerAngles = angles;
			angles = transform.localEulerAngles;
			yield return null;
		}
		
		angles.z = angle;
		transform.localEulerAngles = angles;
		
		yield return null;
	}

	IEnumerator Spin(float minAnimationTime, float targetAngle) {
		float totalTime = 0;
		
		//Spin for min time
		while(totalTime < minAnimationTime) {
			transform.Rotate(new Vector3(0,0,-spinSpeed*Time.deltaTime));
			totalTime += Time.deltaTime;
			yield return null;
		}
		
		// Rotation is negative, so z falls each frame; the loop ends on the frame z steps from at
		// or above targetAngle to at or below it. At 540 degrees per second and 60 fps, 184 then
		// 175 ends a spin to 180, while a wrap from 2 to 353 does not.
		float currentValue = transform.localEulerAngles.z;
		float lastValue;
		
		//Spin until angle crosses the exact target angle
		do {
			lastValue = currentValue;
			transform.Rotate(new Vector3(0,0,-spinSpeed*Time.deltaTime));
			currentValue = transform.localEulerAngles.z;
			yield return null;
		}while(!(currentValue <= targetAngle && lastValue >= targetAngle));
		
		//Spin ended, set to target angle
		transform.localEulerAngles = new Vector3(0,0,targetAngle);
	}

	void MoveToAngle(float angle) {
		// StopCoroutine by name only stops coroutines started by name, so a new move replaces a
		// running one.
		StopCoroutine("DoMoveAngle");
		StartCoroutine("DoMoveAngle", angle);
	}
	
	IEnumerator VictoryDance() {
		yield return StartCoroutine(Spin(sequenceSpinTime, 180));
	}
	
	IEnumerator AccelerometerControl() {
		float currentSpeed = 0;
		while(true) {
			transform.localEulerAngles = new Vector3(0,0,Mathf.SmoothDampAngle(transform.localEulerAngles.z, -Input.acceleration.normalized.x*90f, ref currentSpeed, 0.1f));
			yield return null;
		}
	}

	// Update is called once per frame
	void Update () {
		if(spin) {
			spin = false;
			StartCoroutine(Spin(sequenceSpinTime, 180));
		}
	}
}

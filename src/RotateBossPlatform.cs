/*
 * While isActive, every time seconds tweens the target's z rotation over half a second. The
 * rotation alternates between the original angle minus degrees and the original angle.
 */
using UnityEngine;

public class RotateBossPlatform : MonoBehaviour {

	public Transform target;
	public float degrees;
	public float time;
	public bool isActive;

	private float zRotOriginal;
	private float timer = 0.0f;
	private bool isForward;

	// Use this for initialization
	void Start () {
		zRotOriginal = target.localRotation.eulerAngles.z;	
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive) {
			timer += Time.deltaTime;	
			if(timer > time) {
				timer = 0.0f;	
				Rotate();
			}
		}
	}

	public void Rotate() {
		// isForward starts false, so the first Rotate turns to the original angle and the second
		// to the original angle minus degrees.
		if(isForward == true){
			LeanTween.rotateZ(target.gameObject, zRotOriginal - degrees, 0.5f);
		} else {
			LeanTween.rotateZ(target.gameObject, zRotOriginal, 0.5f);
		}
		isForward = !isForward;
	}

}

/*
 * Tilts this object about z as the HorizontalScrollSnap on "ScrollView" is swiped, then lets it
 * swing back and settle. While the scroll moves, CheckForSwipes sets the tilt from swipeEval;
 * otherwise Update pushes velocity against the tilt's sign, applies friction, and uses LimitWork
 * to measure each swing until the swing is small enough to stop.
 */
using UnityEngine;

public class LevelTxParallax : MonoBehaviour {
	
	float rotateZ;
	float rotateZSwipe;
	float swipeInfluence; //how much swiping can influence the parallx per swipe
	public float setSwipeInfuence;
	Quaternion originalRotation;
	Vector3 target;
	public float maxspeed = 1f;
	public float parallaxSensitivity;
	GameObject swiper;
	HorizontalScrollSnap localScrollRef;
	public float friction;float velocity;
	private bool once = true;
	float differenceLimit;
	
	//checking if the object is at the limit
	float currentAngle;
	float oldAngle;
	bool limitSaved;
	
	// Use this for initialization
	void Start () {
		swipeInfluence = setSwipeInfuence;
		originalRotation = gameObject.transform.rotation;
		swiper = GameObject.Find ("ScrollView");
		// If ScrollView has no HorizontalScrollSnap, localScrollRef stays
		// null and Update throws.
		if (swiper.GetComponent<HorizontalScrollSnap> () != null) {
			localScrollRef = swiper.GetComponent<HorizontalScrollSnap>();
		} 
	}
	// Update is called once per frame
	void Update () {
		
		if (localScrollRef.movingLeft || localScrollRef.movingRight) { CheckForSwipes(); } 
		
		// Velocity grows opposite to the tilt, so a positive tilt is pulled down and a negative
		// one up, like a spring.
		if (rotateZ != 0f && velocity < maxspeed) {
			if (rotateZ > 0f) {
				// once and limitSaved make LimitWork run a single time per sign change, so the
				// first frame of each new swing records one sample.
				if (once) { limitSaved = false; once = false; }
				if (limitSaved == false ) {
					LimitWork();
				}  
				velocity = velocity - Time.deltaTime;
			}
			
			if (rotateZ < 0f) {
				if (once) { limitSaved = true; once = false; }
				if (limitSaved == true) {
					LimitWork();
				}
				velocity = velocity + Time.deltaTime;
			}
			
		}
		
		rotateZ += velocity;
		rotateZ *= friction;
		
		// Adds the tilt to the original quaternion's z component and writes the result with w
		// fixed at 1.
		target = new Vector3 (originalRotation.x , originalRotation.y , originalRotation.z  + rotateZ  * parallaxSensitivity) ;
		transform.gameObject.transform.rotation = new Quaternion (target.x, target.y, target.z, 1f);
		
		// Example: swing samples of 0.05 and then -0.04 differ by 0.09, which is under 0.1, so the
		// motion stops.
		if (differenceLimit < 0.1f)
		{
			rotateZ = 0f;
			velocity = 0f;
		}
	}
	
	
	void CheckForSwipes() {
		if (localScrollRef.movingLeft == true) {
			rotateZSwipe = 0f;
			rotateZSwipe -= localScrollRef.swipeEval;
			swipeInfluence = setSwipeInfuence;
		}
		
		if (localScrollRef.movingRight == true) {
			rotateZSwipe = 0f;
			rotateZSwipe += localScrollRef.swipeEval;
			swipeInfluence = setSwipeInfuence;
		}
		
		rotateZ = rotateZSwipe * swipeInfluence;	
		target = new Vector3 (originalRotation.x , originalRotation.y , originalRotation.z  + rotateZ  * parallaxSensitivity) ;		
		gameObject.transform.rotation = new Quaternion (target.x, target.y, target.z, 1f);
		velocity = 0f;
		// Clearing the samples restarts swing measurement from zero for the next release.
		differenceLimit = 0f;
		currentAngle = 0f;
		oldAngle = 0f;
		once = true;		
	}
	
	//For checking th parallax differece in each swipe
	void LimitWork() {
		oldAngle = currentAngle;
		currentAngle = rotateZ;
		limitSaved = !limitSaved;
		
		differenceLimit = currentAngle - oldAngle;
		if (differenceLimit < 0f) { differenceLimit = differenceLimit * -1; }
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the bunny left or right on its own and turns it at walls. It stops steering while any
/// disruptor is registered or disrupted is set.
/// </summary>
public class PlatformerBunnyMovement : MonoBehaviour {
	//The higher the number, the faster the bunny will run
	public float movingSpeed = 10;
	public float fastLureSpeed;

	public Sensor rightSensor;
	public Sensor leftSensor;
	public Sensor groundSensor;
	public AudioClip hitWall;
	public bool ignoreWalls;

	Vector3 velocity;
	Sensor currentSensor;

	float nextTurnTimer = 0;
	public float minTimeBetweenTurns = 1.5f;

	[HideInInspector]
	public bool isFacingRight;

	Animator anim;

	Transform SpriteObj;

	public bool disrupted;


	float moveSpeedOrignal;


	void Start () {
		calcVelocity();

		anim = GetComponentInChildren<Animator>();
		moveSpeedOrignal = movingSpeed;
		// This also picks currentSensor, which Update reads, so it must run before the first
		// Update.
		ChangeDirection(isFacingRight); //Set initial direciton
	}
		
	//Sets the facing direction and the sensor that watches for walls ahead
	public void ChangeDirection(bool right){
		isFacingRight = right; //Treated as my "right sensor" activated
		if(isFacingRight){
			currentSensor = rightSensor;
		} else {
			currentSensor = leftSensor;
		}
		if(anim){
			anim.SetBool("IsFacingRight", isFacingRight);
			anim.SetBool("Reset", true);
			// A turn ends a lure's speed-up: back to the speed set at Start. A bunny the player
			// drives keeps the speed its BunnyControlScript ramps up.
			if(GetComponent<BunnyControlScript>() == null) movingSpeed = moveSpeedOrignal;
			// Invoke looks the method up by name, so reset must keep this exact name.
			Invoke("reset", .2f);
		}
	}

	void reset () {
		anim.SetBool("Reset", false);
	}
	void Die(){
		Debug.Log("DEATH!");
		if(!GameState.Instance.isPlatformer){
			Destroy(this);
		}
	}

	public void setAnimSpeed(float speed){
		anim.speed = speed;
	}

	bool shouldFallDown(){
		// The bunny is falling when nothing is underneath while the front sensor touches
		// something. Update then leaves the rigidbody velocity alone.
		return !groundSensor.activated && currentSensor.activated;
	}

	bool shouldChangeDirection(){ // called when the bunny should change directions if it hits a wall, or if somehow it is running in the wrong direction.
		// A turn needs ground underneath, so a bunny pressed against a wall in mid-air keeps its
		// direction.
		bool shouldChange = !ignoreWalls && currentSensor.activated && groundSensor.activated;
		if(shouldChange && currentSensor.hittingObject != null && currentSensor.hittingObject.tag == "DirectionalWall"){
			DirectionalWall wall = currentSensor.hittingObject.GetComponent<DirectionalWall>();
			// A RIGHT wall only turns a left-facing bunny, and a LEFT wall only a right-facing
			// one.
			switch(wall.direction){
				case DirectionalWall.Direction.BOTH : shouldChange = true; break;
				case DirectionalWall.Direction.RIGHT : shouldChange = !isFacingRight; break;
				case DirectionalWall.Direction.LEFT : shouldChange = isFacingRight; break;
			}
		}
		return shouldChange;
	}

	IEnumerator Disrupt(float seconds){
		Debug.Log("Trying to disrupt");
		AddDisruptor(this);
		yield return new WaitForSeconds(seconds);
		RemoveDisruptor(this);
	}
		
	/// <summary>
	/// disrupted stays true while the list is non-empty. An object added twice must be removed
	/// twice.
	/// </summary>
	public void AddDisruptor(Object obj){
		Debug.Log(distuptors.Count);
		if(distuptors.Count == 0) disrupted = true;
		distuptors.Add(obj);
	}

	public void RemoveDisruptor(Object obj){
		if(distuptors.Contains(obj)){
			distuptors.Remove(obj);
			if(distuptors.Count == 0) disrupted = false;
		}
	}

	List<Object> distuptors = new List<Object>();

	void DisruptionUpdate(){
		bool foundChange;
		bool updated = false;
		// Destroyed Unity objects compare equal to null. Removing inside the forward loop skips
		// the next entry, so the scan repeats until a pass removes nothing.
		do{
			foundChange = false;
			for(int i=0;i<distuptors.Count;i++){
				if(distuptors[i] == null){
					distuptors.RemoveAt(i);
					foundChange = true;
					updated = true;
				}
			}
		}while(foundChange);
		// Only cleared when something was removed, so a flag set directly by PauseMovement is not
		// touched here.
		if(updated && distuptors.Count == 0) disrupted = false;
	}

	void MoveBunny () {


		// Get mouse/touch position
		Vector2 inputPosition = new Vector2(0f, 0f);


		inputPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		
		// Is the input over the bunny?
		bool isInputIn = GetComponent<Collider2D>().bounds.Contains (inputPosition);
		
		
		
		if (isInputIn) {
			
			if(Input.GetMouseButton(0))
			{
				
				Debug.Log("Moving");
				movingSpeed += 2;}
				
				else if (movingSpeed > moveSpeedOrignal)
				{	
					movingSpeed -= 1f;}}

	}

	void Update () {
		if(GameState.Instance.isPaused){
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			return;
		}
						
		DisruptionUpdate();

		// The cooldown is clamped to exactly 0, because the turn check tests for equality with 0.
		if(nextTurnTimer > 0){
			nextTurnTimer -= Time.deltaTime;
			if(nextTurnTimer < 0) nextTurnTimer = 0;
		}

		// While disrupted, the rigidbody keeps whatever velocity it had. Only pausing zeroes it.
		if(disrupted) return;

		//change directions if the sensor is hitting something
		if(shouldChangeDirection() && nextTurnTimer == 0){
			// SendMessage also reaches any other component on this object that has
			// ChangeDirection.
			SendMessage("ChangeDirection", !isFacingRight);
			nextTurnTimer = minTimeBetweenTurns;

			GetComponent<AudioSource>().clip = hitWall;
			GetComponent<AudioSource>().Play();
		}

		//if moving in Y direction, change animation to jump!
			anim.SetFloat("VSpeed", GetComponent<Rigidbody2D>().velocity.y);

		calcVelocity ();

		//if not falling down, update the velocity!
		if(!shouldFallDown()){
			Vector3 currVel = GetComponent<Rigidbody2D>().velocity;
			currVel.y = velocity.y;
			if(isFacingRight && currVel.x < velocity.x) currVel.x = velocity.x;
			GetComponent<Rigidbody2D>().velocity = velocity;
		}
	}
	
	void OnPickup(Pickup pickup){
		if(pickup.bunnyAnimationTrigger != null){
			StartCoroutine(PauseMovement());
		}
	}

	/// <summary>
	/// Sets the flag directly rather than through the disruptor list; a disruptor still listed
	/// keeps it set after the pause.
	/// </summary>
	IEnumerator PauseMovement () {
		disrupted = true;
		yield return new WaitForSeconds(1.6f);
		disrupted = distuptors.Count > 0;

	}
		
	void calcVelocity(){
		if(isFacingRight){
			// Speed scales with the absolute x scale: a scale of -2 with movingSpeed 10 gives 20
			// units per second.
			velocity = new Vector3(Mathf.Abs(transform.localScale.x)*movingSpeed, GetComponent<Rigidbody2D>().velocity.y, 0);
		} else {
			velocity = new Vector3(-Mathf.Abs(transform.localScale.x)*movingSpeed, GetComponent<Rigidbody2D>().velocity.y, 0);
		}
		
	}
}

/*
 * Carries bodies that collide with this object: passengers are gathered from collisions, and each
 * LateUpdate shifts their x position by how far this object moved since the previous LateUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent( typeof ( Collider2D ) )]
public class Carrrier : MonoBehaviour {
	private List<Collider2D> passengers;
	private List<Collider2D> toRemove;
	
	private Vector3 lastPosition;
	
	public bool sticky = true;
	public float releaseDampening = 10f;
	
	
	// Use this for initialization
	void Start () {
		passengers = new List<Collider2D>();
		toRemove = new List<Collider2D> ();
		lastPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void LateUpdate(){
		applyMovementToPassengers();
		// Recorded after the shift, so the next frame's movement is measured from here.
		this.lastPosition = this.transform.position;
	}
	
	void OnCollisionEnter2D(Collision2D other){
		addPassenger (other.collider);
	}
	void OnCollisionExit2D(Collision2D other){
		Vector2 v = other.gameObject.GetComponent<Rigidbody2D> ().velocity;
		// Leaving cuts the passenger's vertical speed by releaseDampening, e.g. 5 becomes 0.5 with
		// the default 10.
		v.y /= releaseDampening;
		other.gameObject.GetComponent<Rigidbody2D> ().velocity = v;
		removePassenger (other.collider);
	}
	
	public void addPassenger(Collider2D collider){
		if (!passengers.Contains (collider))
			passengers.Add (collider);
	}
	public void removePassenger(Collider2D collider){
		passengers.Remove (collider);
	}
	private void applyMovementToPassengers(){
		Vector3 movement = transform.position - lastPosition;
		if (toRemove.Count > 0)
			toRemove.Clear ();
		foreach (Collider2D c in passengers) {
			// Destroyed colliders compare false; they are collected and removed after the loop,
			// since removing inside a foreach would throw.
			if(!c)
				toRemove.Add (c);
			else
				applyMovementToPassenger (c, movement);
		}
		foreach(Collider2D c in toRemove){
			passengers.Remove (c);
		}
	}
	private void applyMovementToPassenger(Collider2D passenger, Vector3 movement){
		// Only passengers whose bottom lies above this collider's top are moved, and only along x.
		if (passenger.bounds.min.y> GetComponent<Collider2D> ().bounds.max.y)
			passenger.transform.position = new Vector3 (passenger.transform.position.x + movement.x, passenger.transform.position.y, passenger.transform.position.z);
	}
} 

using UnityEngine;

public class DestroyOnLure : MonoBehaviour 
{
	void OnCollisionEnter2D (Collision2D other){
		enter(other.collider);
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		enter(other);
	}
	
	/// <summary>
	/// Collisions and triggers both arrive here. A disabled component ignores contact, and LureSlip
	/// needs a receiver.
	/// </summary>
	void enter(Collider2D other){
		if (other.tag == "MovingAnimal" ) {
			if(enabled) 
			{
				// The animal slips and rests on the lure (LureAnimationController, ColorOnRest).
				other.gameObject.SendMessage("OnRest", SendMessageOptions.DontRequireReceiver);
				SendMessage("LureSlip");
			}
		}
	}
}

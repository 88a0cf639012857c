/*
 * Destroys this object when it collides with a MovingAnimal-tagged collider.
 */
using UnityEngine;

public class DestroyOnAnimal : MonoBehaviour {
	void OnCollisionEnter2D(Collision2D col) {
		if (col.collider.tag == "MovingAnimal") { Destroy(gameObject); }
	}
}

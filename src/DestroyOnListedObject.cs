/*
 * Destroys its object when it touches anything whose name contains the configured text, whether by
 * collision or by trigger.
 */
using UnityEngine;

public class DestroyOnListedObject : MonoBehaviour {
	public string collisionObjectName;

	void OnCollisionEnter2D (Collision2D collision) {
		if (collision.gameObject.name.Contains (collisionObjectName)) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
        if (other.gameObject.name.Contains(collisionObjectName))
        {
            // An object whose name contains BunnyBank first reports to the SpawnHatLevelIntro
            // found from its parent upward.
            if (gameObject.name.Contains("BunnyBank"))
            {
                this.gameObject.transform.parent.GetComponentInParent<SpawnHatLevelIntro>().PlusOneBunny();
            }
            Destroy(gameObject);
        }
    }

    
}

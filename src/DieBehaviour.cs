/*
 * Die sends OnDie to this object's components, if any listen, then destroys it.
 */
using UnityEngine;

public class DieBehaviour : MonoBehaviour {

	void Die () {
		SendMessage ("OnDie", SendMessageOptions.DontRequireReceiver);

		Debug.Log ("DEATH!");

		Destroy (gameObject);
	}
}

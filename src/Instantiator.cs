/*
 * On the DoInstantiation message, spawns a copy of template at this object's position with no
 * rotation.
 */
using UnityEngine;

public class Instantiator : MonoBehaviour {

	public Transform template;

	void DoInstantiation() {
		Instantiate(
			template,
			transform.position,
			Quaternion.identity);
	}

}

/*
 * On each physics step, sends OnDetectObject to this object once for every collider on
 * detectionMask within radius. Having no receiver is allowed.
 */
using UnityEngine;

public class CircleDetector : MonoBehaviour {

	public LayerMask detectionMask;
	public float radius = 1;

	void FixedUpdate() {
		Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, radius, detectionMask);
		foreach(Collider2D hit in hits) {
			SendMessage("OnDetectObject", hit, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
	}

}

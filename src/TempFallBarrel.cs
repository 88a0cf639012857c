/*
 * Acts as a clickable gate for barrels. Each click toggles open and sends OnOpen or OnClose to
 * this object's components. While open, a Barrel-tagged collider entering the trigger moves to the
 * FallingBarrel layer with its horizontal speed zeroed, then returns to NormalBarrel after
 * fallTime seconds.
 */
using UnityEngine;
using System.Collections;

public class TempFallBarrel : MonoBehaviour {

	public float fallTime = 0.2f;

	public bool open = true;

	IEnumerator TempFall(Collider2D other) {
		other.gameObject.layer = LayerMask.NameToLayer("FallingBarrel");

		// fix velocity:
		Vector3 vel = other.attachedRigidbody.velocity;
		// Only x is cleared, so the barrel keeps its vertical speed.
		vel.x = 0;
		other.attachedRigidbody.velocity = vel;

		yield return new WaitForSeconds(fallTime);

		other.gameObject.layer = LayerMask.NameToLayer("NormalBarrel");
	}

	void OnMouseDown() {
		// The toggle comes first, so clicking an open gate sends OnClose.
		open = !open;
		if(open) {
			SendMessage("OnOpen", SendMessageOptions.DontRequireReceiver);
		}
		else {
			SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(!open) {
			return;
		}
		if(other.tag == "Barrel") {
			StartCoroutine(TempFall(other));
		}
	}

}

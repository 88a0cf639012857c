/*
 * Sweeps the amount of the CutoffController on the same object from 0 up to 100 and back down
 * forever, at 25 units per second, so each leg takes about 4 seconds; the coroutine starts again
 * on every enable.
 */
using UnityEngine;
using System.Collections;

public class CutoffControllerTest : MonoBehaviour {
	void OnEnable () {
		StartCoroutine("Animate");
	}
	
	IEnumerator Animate () {
		float speed = 25f;
		CutoffController controller = GetComponent<CutoffController>();
		
		while(true) {
			Debug.Log("Animating");
			controller.SetAmount(0);
			while(controller.amount < 100) {
				controller.SetAmount(controller.amount + speed*Time.deltaTime);
				yield return null;
			}
			
			while(controller.amount > 0) {
				controller.SetAmount(controller.amount - speed*Time.deltaTime);
				yield return null;
			}
		}
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the danger cycle of this object and its children, over and over: safeTime quiet, then
/// OnWarning and warningTime, then OnDangerActivate and dangerTime, then OnDangerDeactivate.
/// </summary>
public class ElectricWireController : MonoBehaviour {

	public float safeTime = 3f;
	public float warningTime = 2f;
	public float dangerTime = 2f;

	void Start() {
		StartCoroutine(DangerCycle());
	}

	IEnumerator DangerCycle() {
		while (true) {
			yield return new WaitForSeconds(safeTime);
			BroadcastMessage("OnWarning", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(warningTime);
			BroadcastMessage("OnDangerActivate", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(dangerTime);
			BroadcastMessage("OnDangerDeactivate", SendMessageOptions.DontRequireReceiver);
		}
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the danger cycle of this object and its children, over and over: safeTime quiet, then
/// OnWarning and warningTime, then OnDangerActivate and dangerTime, then OnDangerDeactivate.
/// The warning blinks (TurnOnWarning / TurnOffWarning); the wires below are live only in the danger.
/// </summary>
public class ElectricWireController : MonoBehaviour {

	public float safeTime = 3f;
	public float warningTime = 2f;
	public float dangerTime = 2f;

	void Start() {
		SwitchWires(false);
		StartCoroutine(DangerCycle());
	}

	IEnumerator DangerCycle() {
		while (true) {
			yield return new WaitForSeconds(safeTime);
			BroadcastMessage("OnWarning", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage("TurnOnWarning", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(warningTime);
			BroadcastMessage("TurnOffWarning", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage("OnDangerActivate", SendMessageOptions.DontRequireReceiver);
			SwitchWires(true);
			yield return new WaitForSeconds(dangerTime);
			BroadcastMessage("OnDangerDeactivate", SendMessageOptions.DontRequireReceiver);
			SwitchWires(false);
		}
	}

	/// <summary>The colliders of the wires below (an ElectricWire, or a Trap marked isElectricWire), as NewSwitch switches its zones.</summary>
	void SwitchWires(bool on) {
		foreach (Collider2D wire in GetComponentsInChildren<Collider2D>()) {
			Trap trap = wire.GetComponent<Trap>();
			if (wire.GetComponent<ElectricWire>() != null || (trap != null && trap.isElectricWire)) {
				wire.enabled = on;
			}
		}
	}
}

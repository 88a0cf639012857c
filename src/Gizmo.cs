/*
 * Draws an editor wire sphere of gizSize and gizColor at this position.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour {
	public float gizSize = 0.75f;
	public Color gizColor = Color.yellow;
	void OnDrawGizmos(){
		Gizmos.color = gizColor;
		Gizmos.DrawWireSphere(transform.position, gizSize);
	}
	
}

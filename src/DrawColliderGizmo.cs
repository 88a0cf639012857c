/*
 * Draws a cube at the object's position plus the 2D collider's offset, sized by the collider's
 * bounds.
 */
using UnityEngine;

public class DrawColliderGizmo : MonoBehaviour {

	public Color gizmoColor = Color.red;
	
	void OnDrawGizmos () {
		Collider2D myCollider = GetComponent<Collider2D>();

		Gizmos.color = gizmoColor;

		Gizmos.DrawCube(transform.position + new Vector3(myCollider.offset.x, myCollider.offset.y, 0), myCollider.bounds.size);
	}
}

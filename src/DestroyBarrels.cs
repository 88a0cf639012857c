/*
 * Every frame, destroys the GameObject of each collider on barrelMask inside a box around this
 * object, and draws that box as a gizmo.
 */
using UnityEngine;

public class DestroyBarrels : MonoBehaviour {

	public LayerMask barrelMask;
	

	public Vector2 offset;
	public Vector2 size = new Vector2(1, 1);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		CheckForBarrels();
	
	}

	void CheckForBarrels() {
		Vector2 scaledSize = Vector2.Scale(size, transform.lossyScale);
		// The offset is rotated and scaled into world space, and the size is scaled by lossyScale.
		// OverlapAreaAll takes axis-aligned corners, so the box itself never rotates. Example:
		// size (1,1), scale (2,2), zero offset at the origin gives the corners (-1,-1) and (1,1).
		Vector2 bottomLeft = transform.position + transform.localToWorldMatrix.MultiplyVector(offset) - (Vector3) scaledSize / 2;
		Vector2 topRight = transform.position + transform.localToWorldMatrix.MultiplyVector(offset) + (Vector3) scaledSize / 2;

		Collider2D[] hits = Physics2D.OverlapAreaAll(bottomLeft, topRight, barrelMask);
		foreach(Collider2D hit in hits) {
			Destroy(hit.gameObject);
		}
	}

	void OnDrawGizmos() {
		if (this.gameObject.activeSelf)
		{
			Gizmos.color = Color.red;
		}
		else
		{
			Gizmos.color = Color.yellow;
		}
		// Uses the same centre and scaled size as the overlap check, so the gizmo shows the area
		// that is actually tested.
		Gizmos.DrawWireCube(transform.position + transform.localToWorldMatrix.MultiplyVector(offset), new Vector3(size.x * transform.lossyScale.x, size.y * transform.lossyScale.y, 1));
	}

}

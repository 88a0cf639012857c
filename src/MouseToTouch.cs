/*
 * Lets the mouse drive the Draggable on this object: a press inside the scaled renderer bounds
 * starts a drag, each following frame sends the cursor position, and the release ends the drag.
 * With lockTouch set, the shared GameState touch lock is held for the whole drag.
 */
using UnityEngine;

public class MouseToTouch : MonoBehaviour {

	public Vector2 scale = new Vector3 (1, 2);
	public bool lockTouch = true;
	
	Bounds bounds;
	bool onMouse = false;
	Draggable draggable;
	bool dragging = false;
	
	void Start () {
		bounds = GetComponent<Renderer>().bounds;
		draggable = GetComponent<Draggable> ();
	}

	void Update () {
		bool pressed = false;
		if (!dragging && !GameState.Instance.touchLocked) {
			pressed = Input.GetMouseButtonDown (0) && checkOnMouse ();
		}
		if (pressed) {
			dragging = true;
			if (lockTouch) {
				GameState.Instance.touchLocked = true;
			}
			draggable.OnStartTouch (Input.mousePosition);
		}
		// This also runs on the press and release frames, so OnDragTouch follows OnStartTouch and
		// comes before OnStopTouch.
		if (dragging) {
			draggable.OnDragTouch (Input.mousePosition);
		}
		if (dragging && Input.GetMouseButtonUp (0)) {
			draggable.OnStopTouch (Input.mousePosition);
			dragging = false;
			if (lockTouch) {
				GameState.Instance.touchLocked = false;
			}
		}
	}

	bool checkOnMouse () {
		Vector3 p = new Vector3 ();
		bounds = GetComponent<Renderer>().bounds;
		Vector3 tPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		p.x = Mathf.Abs (tPos.x - bounds.center.x);
		p.y = Mathf.Abs (tPos.y - bounds.center.y);
		// Example: with extents.y at 0.5 and scale.y at 2, points up to 1 unit above or below the
		// centre are accepted.
		if (p.x < bounds.extents.x * scale.x) {
			if (p.y < bounds.extents.y * scale.y) {
				return true;
			}
		}
		return false;
	}

	void OnDrawGizmosSelected () {
		Vector3 size = GetComponent<Renderer> ().bounds.size;
		size.x *= scale.x;
		size.y *= scale.y;
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube (transform.position, size);
	}
}

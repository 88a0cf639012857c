/*
 * A waypoint whose links list the nodes reachable from it. Start turns a missing array into an
 * empty one, and the gizmo draws each link.
 */
using UnityEngine;

public class PathNode : MonoBehaviour {

	public PathNode[] links;

	// Use this for initialization
	void Start () {
		if(links == null) {
			links = new PathNode[0];
		}
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.green;
		foreach(PathNode node in links) {
			Gizmos.DrawLine(transform.position, node.transform.position);
		}
	}

}

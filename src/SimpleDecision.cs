/*
 * Chooses the next path node while avoiding barrels. Any choice whose path is blocked by a
 * barrelMask collider is dropped, and one of the rest is picked at random. If every path is
 * blocked, the pick is made from all choices.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleDecision : DecisionMaker {

	public LayerMask barrelMask;
	public float distanceScale = 1.5f;

	private bool PathCollides(PathNode node) {
		Vector3 pos = node.transform.position;
		Vector3 diff = pos - transform.position;
		Vector2 dir = diff.normalized;
		
		// Sweeps a circle of radius 2 from this object toward the node, over distanceScale times
		// the distance. With 1.5, a 4-unit path checks 6 units.
		RaycastHit2D hit = Physics2D.CircleCast(transform.position, 2f, dir, diff.magnitude * distanceScale, barrelMask);
		if(hit.collider != null) {
			return true;
		} else {
			return false;
		}
	}

	public override PathNode Decide(PathNode[] choices) {
		List<PathNode> goodChoices = new List<PathNode>();
		foreach(PathNode node in choices) {
			if(!PathCollides(node)) {
				goodChoices.Add(node);
			}
		}
		PathNode result;
		if(goodChoices.Count > 0) {
			result = goodChoices[Mathf.FloorToInt(Random.Range(0, goodChoices.Count))];
		} else {
			result = choices[Mathf.FloorToInt(Random.Range(0, choices.Length))];
		}
		return result;
	}

}

/*
 * Base class for choosing which linked PathNode a PathFollower moves to next.
 */
using UnityEngine;

public abstract class DecisionMaker : MonoBehaviour {

	public abstract PathNode Decide(PathNode[] choices);

}

/*
 * Moves this object along a graph of PathNodes. A coroutine walks in a straight line to nextNode,
 * snaps onto it, asks the DecisionMaker to pick from that node's links, and restarts itself. It
 * stops at a node with no links. It only advances while paused is false. On reaching the node set
 * by MoveUntil, it sends BarrelHit and pauses again, but still chooses and waits on its next leg.
 */
using UnityEngine;
using System.Collections;

public class PathFollower : MonoBehaviour {

	public DecisionMaker decisionMaker;
	public PathNode nextNode;
	public float speed = 5;
	public bool paused = true;

	private PathNode targetNode;

	void Start () {
		if(nextNode != null) {
			StartCoroutine("MoveToNextNode");
		}
	}

	void Update () {
	}

	void MoveUntil(PathNode node) {
		targetNode = node;
		paused = false;
		SendMessage("OnStartMoving", SendMessageOptions.DontRequireReceiver);
	}

	IEnumerator MoveToNextNode() {
		Vector2 path = nextNode.transform.position - transform.position;
		// Only unpaused frames count toward the leg's time. Example: a 10-unit leg at speed 5
		// needs 2 s of movement.
		float timeToNode = path.magnitude / speed;

		// Horizontal direction wins. Up or down is reported only for a purely vertical leg, and a
		// zero-length leg sends nothing.
		if(path.x > 0) {
			SendMessage("MovingRight", SendMessageOptions.DontRequireReceiver);
		} else if(path.x < 0) {
			SendMessage("MovingLeft", SendMessageOptions.DontRequireReceiver);
		} else if(path.y > 0) {
			SendMessage("MovingUp", SendMessageOptions.DontRequireReceiver);
		} else if(path.y < 0) {
			SendMessage("MovingDown", SendMessageOptions.DontRequireReceiver);
		}

		Vector2 posIncrement = path.normalized * speed;
		Debug.Log(posIncrement);

		float totalTime = 0;
		while(totalTime < timeToNode) {
			if(!paused) {
				transform.position += (Vector3) posIncrement * Time.deltaTime;
				totalTime += Time.deltaTime;
			}
			yield return null;
		}

		// Snapping removes the overshoot from the last frame's step.
		transform.position = nextNode.transform.position;
		if(nextNode == targetNode) {
			SendMessage("BarrelHit", SendMessageOptions.DontRequireReceiver);
			paused = true;
		}
		FigureOutNextMove(nextNode);
	}

	void FigureOutNextMove(PathNode node) {
		if(node.links != null && node.links.Length > 0) {
			nextNode = decisionMaker.Decide(node.links);
			StartCoroutine("MoveToNextNode");
		}
	}

}

/*
 * Picks a choice uniformly. The integer Random.Range excludes choices.Length, so every index is
 * valid.
 */
using UnityEngine;

public class RandomDecision : DecisionMaker {

	public override PathNode Decide(PathNode[] choices) {
		return choices[Mathf.FloorToInt(Random.Range(0, choices.Length))];
	}

}

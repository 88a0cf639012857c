/*
 * Shows the current key sequence as a row of indicator UI elements under this object.
 * OnNewSequence destroys the old indicators, spawns one per key from templates (A, B, X and Y use
 * indexes 0 to 3), and lays them out. OnCorrectKeyPressed takes out the front indicator, sends it
 * Die, and lays out the rest. The list keeps sequence order, with index 0 as the next key, drawn
 * enlarged at the left.
 */
using UnityEngine;
using System.Collections.Generic;

public class SequenceGameContainer : MonoBehaviour {
	
	public Transform[] templates;

	public float margin = 0.5f;

	public Vector3 firstScale = new Vector3(1.2f, 1.2f, 1);
	
	private List<Transform> sequenceIndicators;

	// Utility functions
	void DestroyAllChildren() {
		// Before the first sequence there is no list and nothing to destroy.
		if(sequenceIndicators == null) {
			return;
		}
		foreach(Transform child in sequenceIndicators) {
			Destroy(child.gameObject);
		}
	}
	void SpawnChild(SequenceGameController.Key key) {
		Transform indicator;
		switch(key) {
			case SequenceGameController.Key.A:
				indicator = (Transform) Instantiate(templates[0]);
				break;
			case SequenceGameController.Key.B:
				indicator = (Transform) Instantiate(templates[1]);
				break;
			case SequenceGameController.Key.X:
				indicator = (Transform) Instantiate(templates[2]);
				break;
			case SequenceGameController.Key.Y:
				indicator = (Transform) Instantiate(templates[3]);
				break;
			default:
				indicator = (Transform) Instantiate(templates[0]);
				break;
		}
		indicator.SetParent(transform, false);
		// Inserting at the front while OnNewSequence walks backwards leaves the list in sequence
		// order. For example, keys A, B, X are spawned as X, B, A and end up as A, B, X.
		sequenceIndicators.Insert(0, indicator);
	}
	void PositionIndicators() {
		float dx = 0;
		float width = 0;
		for(int i = 0; i < sequenceIndicators.Count; i++) {
			RectTransform indicator = sequenceIndicators[i].GetComponent<RectTransform>();
			indicator.anchoredPosition = new Vector2(dx + margin, 0);

			if(i == 0) {
				indicator.localScale = firstScale;
				width = indicator.rect.width * firstScale.x;
			} else {
				indicator.localScale = Vector3.one;
				width = indicator.rect.width;
			}

			// Each step adds the margin plus the element's scaled width. Example: margin 0.5, all
			// widths 100 and first scale 1.2 give positions 0.5, 121 and 221.5.
			dx += margin+width;
		}
	}

	// Messages passed from the controller
	void OnNewSequence(List<SequenceGameController.Key> sequence) {
		DestroyAllChildren();
		sequenceIndicators = new List<Transform>();

		for(int i = sequence.Count-1; i >= 0; i--) {
			SpawnChild(sequence[i]);
		}

		PositionIndicators();
	}
	void OnCorrectKeyPressed() {
		// Needs at least one indicator. The removed one is not destroyed here; Die is left to its
		// receiver.
		Transform toDestroy = sequenceIndicators[0];
		sequenceIndicators.RemoveAt(0);
		toDestroy.SendMessage("Die");

		PositionIndicators();
	}
	
}

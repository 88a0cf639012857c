/*
 * Pulses the on-screen button for the first key of each new sequence, and stops all pulses when a
 * correct key is pressed. Awake gathers the four buttons into an array so StopAll can reach each
 * one. StartPulse and StopPulse are sent as messages that each button must handle.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonHighlighter : MonoBehaviour {

	public Transform redButton;
	public Transform yellowButton;
	public Transform greenButton;
	public Transform blueButton;

	private Transform[] buttons;
	private List<SequenceGameController.Key> sequence;

	void Awake() {
		buttons = new Transform[] {
				redButton,
				yellowButton,
				greenButton,
				blueButton
			};
	}

	void OnNewSequence(List<SequenceGameController.Key> sequence) {
		this.sequence = sequence;
		StopAll();
		// Only the first key is lit, and nothing lights again after OnCorrectKeyPressed until the
		// next sequence. An empty sequence fails at index 0.
		HighlightButton(sequence[0]);
	}

	void OnCorrectKeyPressed() {
		StopAll();
	}

	void HighlightButton(SequenceGameController.Key type) {
		// Mapping: A is blue, B is green, X is red and Y is yellow. Any other key lights nothing.
		switch(type) {
			case SequenceGameController.Key.A:
				StartHighlight(blueButton);
				break;
			case SequenceGameController.Key.B:
				StartHighlight(greenButton);
				break;
			case SequenceGameController.Key.X:
				StartHighlight(redButton);
				break;
			case SequenceGameController.Key.Y:
				StartHighlight(yellowButton);
				break;
		}
	}

	void StartHighlight(Transform button) {
		button.SendMessage("StartPulse");
	}

	void StopAll() {
		foreach(Transform button in buttons) {
			button.SendMessage("StopPulse");
		}
	} 

}

using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Continues the sequence game after a barrel run ends, advancing only when the run ended in a hit.
/// </summary>
public class BossContinuations : MonoBehaviour {

	public GameObject gameController;
	public bool barrelShouldTrigger = false;


    public ShuffleButtons _shuffleButtons;

	public void BarrelHit() {
		// Sent by PathFollower when the boss reaches his node after a failed round: the same size
		// again, and the buttons the clock switched off come back on.
		ContinueGame(false);
        _shuffleButtons.ButtonInteractivity(true);
	}

	public void OnStopMoving() {
		// A completed round's barrel hit the boss (DieByBarrels) or fell past him (Barrel).
		ContinueGame(true);
	}

	void ContinueGame(bool advance) {
		// Needs a SequenceGameTextController in the scene, or textModule is null and the next line
		// throws.
		SequenceGameTextController textModule = ((SequenceGameTextController) FindObjectOfType(typeof(SequenceGameTextController)));
		textModule.SendMessage("Hide");


		// The order matters: the next level is generated before StartLevel runs.
		gameController.SendMessage("GenerateNextLevel", advance);
		gameController.SendMessage("StartLevel");
	}

}

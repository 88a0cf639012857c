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
		// Button interaction is switched back on only after a hit, not when the boss just stops
		// moving.
		ContinueGame(true);
        _shuffleButtons.ButtonInteractivity(true);
	}

	public void OnStopMoving() {
		ContinueGame(false);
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

/*
 * Turns the sequence game's outcome messages into scene actions. On completion it either reveals
 * the barrel button or immediately plays the bunny reaction, drops a barrel and arms the boss's
 * barrel trigger. OnBarrelDrop performs those same steps once the barrel button is used.
 */
using UnityEngine;

public class SequenceGameLevelController : MonoBehaviour {

	public PathFollower boss;
	public GameObject bunny;
	public PathNode[] targets;
	public GameObject barrelDrop;
	public SequenceGameController controller;
	public ShuffleButtons _shuffleButtons;
	public ShowBarrelButton _showBarrelButton;

	public bool isUsingBarrelButton;

	/// <summary>
	/// Index into targets for the next failure. It stops at the last index, so with 3 targets
	/// failures use targets 0, 1, 2, 2 and so on.
	/// </summary>
	int lostLevels = 0;

	void OnLevelComplete() {

		if(isUsingBarrelButton)
		{
			_showBarrelButton.RevealBarrelButton();
		}
		else
		{
			bunny.SendMessage("OnLevelComplete");
			barrelDrop.SendMessage("DoInstantiation");
			boss.GetComponent<BossContinuations>().barrelShouldTrigger = true;
			NextLevel(true);
		}
	}
	
	public void OnBarrelDrop() {
		bunny.SendMessage("OnLevelComplete");
		barrelDrop.SendMessage("DoInstantiation");
		_showBarrelButton.EndPhase();
		// Shuffles the buttons 1.25 s after EndPhase starts scaling them back up.
		Invoke("ShuffleButtons", 1.25f);
		boss.GetComponent<BossContinuations>().barrelShouldTrigger = true;
		NextLevel(true);
	}

	public void ShuffleButtons()
	{
		_shuffleButtons.ShuffleRandom();
	}

	void OnLevelFailed() {
		// Without a boss, the bunny still reacts and lostLevels still advances.
		if(boss != null) boss.SendMessage("MoveUntil", targets[lostLevels]);
		bunny.SendMessage("OnLevelFailed");
		lostLevels++;
		if(lostLevels >= targets.Length)
			lostLevels = targets.Length - 1;
		NextLevel(false);
	}

	void NextLevel(bool advance) {
	}
}

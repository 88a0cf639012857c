using UnityEngine;

/// <summary>
/// A spot where the player builds a wall: a tap on its collider puts a copy of wallTemplate here,
/// up to maxWalls standing at once. Each wall's SubtractWallOnDestroy is registered with this
/// counter and sends OnWallDisappear back when the wall goes, which frees a place again.
/// </summary>
public class ClickSpawner : MonoBehaviour {

	public Transform wallTemplate;
	public int maxWalls = 1;
	private int standingWalls;

	void OnMouseDown() {
		if (GameState.Instance.isPaused || GameState.Instance.touchLocked || standingWalls >= maxWalls) return;

		standingWalls++;
		Transform wall = Instantiate(wallTemplate, transform.position, transform.rotation);
		wall.SendMessage("RegisterWallCounter", this);
		// GameState counts the wall, and a tutorial's TutorialCompleteOnWallSpawn on the same object
		// hears it too.
		GameState.Instance.SendMessage("OnWallSpawn");
	}

	void OnWallDisappear() {
		standingWalls--;
	}
}

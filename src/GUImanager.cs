/*
 * Each frame, copies the spawner's available-bunny count and GameState's lost, target and saved
 * counts into their text meshes, so the labels trail the values by at most one frame.
 */
using UnityEngine;

public class GUImanager : MonoBehaviour 
{
	public Spawner mySpawner;
	public TextMesh BunniesTotalNO;

	public TextMesh CapturedNO;
	public TextMesh GoalNO;
	public TextMesh ScoreNO;
	public TextMesh BunniesToSaveNO;
	
	// Update is called once per frame
	void Update () {
		BunniesTotalNO.text = mySpawner.bunniesAvailable.ToString ();
		// The "captured" label shows GameState's lostBunnies count.
		CapturedNO.text = GameState.Instance.lostBunnies.ToString();
		GoalNO.text = GameState.Instance.targetBunnies.ToString();

		BunniesToSaveNO.text = GameState.Instance.savedBunnies.ToString();
	}
}

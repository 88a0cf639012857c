using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-level state, kept on the object named "PersistentLevelData" that ClearDataOnLoad destroys.
/// </summary>
public class PersistentLevelData : MonoBehaviour {
	public bool savedLevel;
	public string lastLevelOpened;
	public int lostBunnies;
	public int savedBunnies;
	public int spawnedBunnies;
	public int totalObjects;
	public int spawnedWalls;
	public bool freedAnimals;
	public bool gotKey;
	public List<string> bunnyKillers;
	public bool hatsSwitched;
	public bool screenFlipped;
	public bool invertedScreen;
	public bool dangerShown;
	public bool isGoalCaged;
	public bool goalCageTriggered;

	/// <summary>
	/// The list is replaced rather than cleared, so references held elsewhere keep the old entries.
	/// </summary>
	public void ResetData () {
		savedLevel = false;
		lastLevelOpened = "";
		lostBunnies = 0;
		savedBunnies = 0;
		spawnedBunnies = 0;
		totalObjects = 0;
		spawnedWalls = 0;
		freedAnimals = false;
		gotKey = false;
		bunnyKillers = new List<string> ();
		hatsSwitched = false;
		screenFlipped = false;
		invertedScreen = false;
		dangerShown = false;
		isGoalCaged = false;
		goalCageTriggered = false;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

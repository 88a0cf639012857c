/*
 * Two seconds after Start, calls LevelManager.Load with loadThisLevel.
 */
using UnityEngine;

public class LevelManagerTest : MonoBehaviour {


	public string loadThisLevel;
	// Use this for initialization
	void Start () {
		// Invoke finds the method by name, so renaming TestLoad breaks the delay.
		Invoke ("TestLoad", 2f);
	}
	
	void TestLoad(){
		LevelManager.Load (loadThisLevel);
	}

}

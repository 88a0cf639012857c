/*
 * Holds an inspector-filled string array and no behaviour of its own.
 */
using UnityEngine;

public class LevelPlayerPrefsStrings : MonoBehaviour {
	
	public string[] playerPrefsLevelStrings;
}

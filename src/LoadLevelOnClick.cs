/*
 * Load asks the GameState singleton, by message, to load the scene named in levelName.
 */
using UnityEngine;

public class LoadLevelOnClick : MonoBehaviour {

	public string levelName;

	void Load() {
		GameState.Instance.SendMessage("LoadLevel", levelName);
	}

}

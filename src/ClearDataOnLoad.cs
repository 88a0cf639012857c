using UnityEngine;

public class ClearDataOnLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Found by name, so level state does not carry into this scene.
		GameObject pldGameObj = GameObject.Find ("PersistentLevelData");
		if (pldGameObj != null) {
			Destroy (pldGameObj);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

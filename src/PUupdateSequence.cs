using UnityEngine;

public class PUupdateSequence : MonoBehaviour {

	public GameObject[] PickupsGUIIcons;

	// Use this for initialization
	void Start () {
		// Only objects active and tagged when Start runs are found.
		PickupsGUIIcons = GameObject.FindGameObjectsWithTag("PickUpsGUIIcons");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnUpdateSequence() {
		// Each icon is visited but nothing is done to it.
		for(int i = 0; i < PickupsGUIIcons.Length; i++) {
		}
	}
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class LoseScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown(){
		// Only the button named btn_Okay reacts; time scale is restored first so the loaded scene
		// does not start frozen.
		if(gameObject.name == "btn_Okay"){
			Time.timeScale = 1;
			Application.LoadLevel(7);
		}
	}
}

using UnityEngine;

/// <summary>
/// Sets BoolStart on the given animator when any 3D collider enters this trigger.
/// </summary>
public class intro_Cam_Trigger : MonoBehaviour {
	//use this to change the animation movement of the camera in the 2nd scene.
	public Animator insideCircus;
	
	void OnTriggerEnter (Collider other) {
		Debug.Log("stuff");
		insideCircus.SetBool("BoolStart", true);
	}
}

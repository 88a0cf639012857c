using UnityEngine;

/// <summary>
/// While an "MP" tagged object stays on the switch, the danger zone's collider and renderer are
/// turned off; leaving turns them back on.
/// </summary>
public class Switch : MonoBehaviour {

	public GameObject dangerZone;
	public AudioClip aud_SwitchOn;
	public AudioClip aud_SwitchOff;
	private bool hasPlayed = false;
	
	Animator switchAnim; //An instance of the switch animator
	
	void Start () {
		if (dangerZone == null) {
			dangerZone = GameObject.Find("BarbedWire").gameObject;
		}
		
		// Forces the zone active and solid at start, so it begins switched on whatever state the
		// scene left it in.
		dangerZone.SetActive (true);	//This is a workaround due to I can't get back the color.3.f on Sprite renderer component
		dangerZone.gameObject.GetComponent<Collider2D>().enabled = true;
		switchAnim = GetComponentInChildren<Animator>();
	}
	
	//it's called every frame, if a collider collides with the trigger 
	void OnTriggerStay2D (Collider2D other) {
		if(other.gameObject.tag == "MP") {
			// hasPlayed keeps the sound, animation and OnSwitchTriggered message to once per stay,
			// even though this runs every frame.
			if (!hasPlayed) {
				GetComponent<AudioSource>().PlayOneShot(aud_SwitchOn);
				hasPlayed = true;
				GetComponent<Animation>().Play("anim_SwitchOn");
				
				//if we have an object that contains LevelPartOrderEvents scrit, it will be found and activated.
				SendMessage("OnSwitchTriggered", SendMessageOptions.DontRequireReceiver);

			}
			// These run every frame of the stay, so the zone stays off for as long as the object
			// remains.
			dangerZone.gameObject.GetComponent<Collider2D>().enabled = false;
			dangerZone.gameObject.GetComponentInChildren<Renderer>().enabled = false;
		}
	}
	
	//This is called only when the assigned object no more trigger the trigger area.
	void OnTriggerExit2D (Collider2D other) {
		if (other.gameObject.tag == "MP") {
			// Clearing the flag lets the next entry play the switch-on effects again.
			hasPlayed = false;
			GetComponent<AudioSource>().PlayOneShot(aud_SwitchOff);
		
			dangerZone.gameObject.GetComponent<Collider2D>().enabled = true;
			dangerZone.gameObject.GetComponentInChildren<Renderer>().enabled = true;
			dangerZone.gameObject.GetComponentInChildren<Animation>().Play("anim__BarbedWirePop");
			
			GetComponent<Animation>().Play("anim_SwitchOff");
		}
	}
	
}

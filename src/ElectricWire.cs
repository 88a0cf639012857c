/*
 * A trigger trap that catches Player-tagged objects. It plays the capture sound and its child
 * animator's in-trap trigger, if there is one. It moves the scene's SmokePoof object to the victim
 * and sends OnTouchTrap to the victim, passing itself. StartSmokePoof flashes the UI for half a
 * second with red enlarged text, the dead-bunny face and visible smoke, then sets fixed resting
 * values. Start finds these UI objects by name, which replaces the values set in the Inspector.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Collider2D))]
public class ElectricWire : MonoBehaviour {
	public Text UIBCaptured;
	public Image bunnyFace;
	public Sprite deadBunny;
	public GameObject debugLatestObjectOnTrap;
	public AudioClip capturedBunny ;
	public GameObject smokePoof;

	private Animator animTrap;

	private ScreenFader DeathFader;

	void Start() {
		bunnyFace = GameObject.Find ("img_BunnyFace").GetComponent<Image> ();
		smokePoof = GameObject.Find ("SmokePoof").gameObject;
		animTrap = GetComponentInChildren<Animator> ();
		UIBCaptured = GameObject.Find ("txt_BunniesCaptured").GetComponent<Text> ();
		}
		
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Player") {
			GetComponent<AudioSource>().PlayOneShot(capturedBunny);
			debugLatestObjectOnTrap = other.gameObject;
			if (animTrap != null) { animTrap.SetTrigger("TriggerInTrap"); }
			StartCoroutine(StartSmokePoof());

			smokePoof.transform.position = other.transform.position;

			other.gameObject.SendMessage("OnTouchTrap", this, SendMessageOptions.DontRequireReceiver);

				}
			}
	
	IEnumerator StartSmokePoof(){

		UIBCaptured.fontSize = 70;
		UIBCaptured.color = Color.red;

		smokePoof.SetActive (true);
		bunnyFace.transform.localScale = new Vector3(1.5f,1.5f,1);
		bunnyFace.overrideSprite = deadBunny;

		yield return new WaitForSeconds (0.5f);
		smokePoof.SetActive (false);

		bunnyFace.transform.localScale = new Vector3(1.7f,1.7f,1);
		bunnyFace.overrideSprite = null;
		UIBCaptured.color = Color.white;

		UIBCaptured.fontSize = 55;
	}	
}

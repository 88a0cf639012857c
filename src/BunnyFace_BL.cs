/*
 * Swaps the bunny's open face for its closed-eyes face and plays its sound, then swaps back after
 * timeClosingEyes seconds.
 */
using UnityEngine;
using System.Collections;

public class BunnyFace_BL : MonoBehaviour {

	public GameManager_BL myGameManager;
	public GameObject[] bunnyFaces;
	public float timeClosingEyes;

	// Use this for initialization
	void Start () {
		myGameManager = FindObjectOfType(typeof(GameManager_BL)) as GameManager_BL;
	}

	void OnMouseDown() {
		if (myGameManager.isGameActive) {
			StartCoroutine (HitBunnyEye ());
		}
	}

	public void BunnySting() {
		StartCoroutine (HitBunnyEye ());
	}

	/// <summary>
	/// Each call restores element 0 when its own wait ends, so an earlier overlapping call can
	/// reopen the eyes early.
	/// </summary>
	IEnumerator HitBunnyEye (){
		bunnyFaces[0].SetActive (false);
		bunnyFaces[1].SetActive (true);
		GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (timeClosingEyes);
		bunnyFaces[1].SetActive (false);
		bunnyFaces[0].SetActive (true);
	}
}

/*
 * Drives one bug that appears inside allowedArea and keeps wandering toward random nearby points.
 * If it is not tapped first, it stings the bunny once after a random delay. A tap found in Update
 * reports the kill to GameManager_BL, hides the sprite, leaves a smoke effect and destroys the
 * bug. The static difficulty value is shared by every bug and scales how fast each one moves.
 */
using UnityEngine;
using System.Collections;

public class Lice_BL : MonoBehaviour {

	public GameManager_BL myGameManager;
	public int randomValue;
	public UIManager_PauseMenu myUIManagerPauseMenu;
	public GameObject mySprite;
	public float maxRange = 3f;
	public float movingSpeed = 50f;
	private Vector3 targetPosition;
	public GameObject myBam;

	public bool isBugActive;

	public GameObject smokePoof;

	public Rect allowedArea;

	Touch tempTouch;

	private BoxCollider2D collider;

	// Use this for initialization
	void Start () {
		isBugActive = true;
		myUIManagerPauseMenu = FindObjectOfType(typeof(UIManager_PauseMenu)) as UIManager_PauseMenu;
		myGameManager = FindObjectOfType(typeof(GameManager_BL)) as GameManager_BL;
		randomValue = Random.Range(1, 8);
		collider = GetComponent<BoxCollider2D>();
		RandomInitialPosition();
		StartCoroutine(Wander());
		StartCoroutine(BugGoingToSting());
	}

	/// <summary>
	/// Picks from a box of allowedArea's width and height centred on the world origin; the rect's
	/// own position is not used here.
	/// </summary>
	void RandomInitialPosition() {
		transform.position = new Vector2(Random.Range(-allowedArea.width/2, allowedArea.width/2), Random.Range(-allowedArea.height/2, allowedArea.height/2));
	}

	/// <summary>
	/// Retries until the target lies inside that same box. Each axis is offset by up to maxRange,
	/// so with maxRange 3 a bug at (1, 0) aims within x -2 to 4 and y -3 to 3.
	/// </summary>
	void GenerateTargetPosition() {
		do {
			targetPosition = transform.position + new Vector3(Random.Range(-maxRange, maxRange), Random.Range(-maxRange, maxRange));
		} while (targetPosition.x < -allowedArea.width/2 || targetPosition.x > allowedArea.width/2 || targetPosition.y < -allowedArea.height/2 || targetPosition.y > allowedArea.height/2);
	}

	IEnumerator MoveToTarget()
	{
		Vector3 startingPosition = transform.position;
		// Distance over speed: a 5-unit move at movingSpeed 50 and difficulty 1.5 takes 5 / 75,
		// about 0.067 seconds.
		float animationTime = (startingPosition - targetPosition).magnitude / (movingSpeed * difficulty);
		float totalTime = 0;
		while (totalTime < animationTime) {
			transform.position = Vector3.Lerp(startingPosition, targetPosition, totalTime/animationTime);
			yield return null;
			totalTime += Time.deltaTime;
		}
		// The loop ends before the Lerp fraction reaches 1, so this snaps the bug onto the exact
		// target.
		transform.position = targetPosition;
	}

	IEnumerator Wander() {
		while (true){
			GenerateTargetPosition();
			yield return StartCoroutine("MoveToTarget");
			yield return null;
		}
	}

	void OnMouseDown(){
	}

	void WasHit() {
		if(!myUIManagerPauseMenu.isGamePaused && myGameManager.isGameActive)
		{				
			myGameManager.DestroyedLice();
			StartCoroutine(BugHit());
		}

	}

	// Update is called once per frame
	void Update(){
		if(!myUIManagerPauseMenu.isGamePaused && myGameManager.isGameActive)
		{
			for (int i = 0; i < Input.touchCount; i++) {
				tempTouch = Input.GetTouch (i);
				if (tempTouch.phase == TouchPhase.Began) {
					// Touches from fingers marked true in FingerTouch.locked are skipped; fingers
					// not in the dictionary count as free.
					if (!FingerTouch.locked.ContainsKey (tempTouch.fingerId) || !FingerTouch.locked [tempTouch.fingerId]) {
						if (collider.OverlapPoint (Camera.main.ScreenToWorldPoint (tempTouch.position))) {
							WasHit ();
						}
					}	
				}
			}
		}
	}

	void OnDrawGizmosSelected() {
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(allowedArea.position, allowedArea.size);
	}

	IEnumerator BugHit ()
	{
		BoxCollider2D bCol = GetComponent<BoxCollider2D>();
		bCol.enabled = false;
		GetComponent<AudioSource>().Play();
		mySprite.SetActive(false);
		isBugActive = false;
		Instantiate(smokePoof, mySprite.transform.position, mySprite.transform.rotation);
		yield return new WaitForSeconds(0.15f);
		Destroy(gameObject);
	}

	IEnumerator BugGoingToSting()
	{
		// With timeToSting 4, the sting comes 2 to 8 seconds after spawning. Because BugHit clears
		// isBugActive, a bug that was tapped never stings.
		float r = Random.Range(myGameManager.timeToSting / 2f, myGameManager.timeToSting * 2f);
		yield return new WaitForSeconds(r);
		if(isBugActive)
		{
			myGameManager.BunnyGetStinged();
			myBam.SetActive(true);

			yield return new WaitForSeconds(0.5f);
			myBam.SetActive(false);
		}
	}

	public static float difficulty = 1f; //Part to set the speed of the lice
}

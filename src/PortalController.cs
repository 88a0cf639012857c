/*
 * Manages the level's portal. At start it finds the object named Portal and hides it. When the
 * pickup sequence completes, the portal's renderer and collider are enabled. On return from a
 * minigame, the portal is moved beside the hat, its trigger is deactivated and its iris reversed.
 * After a delay, a bunny is spawned from it. The portal then plays its sound, closes and is
 * deactivated.
 */
using UnityEngine;
using System.Collections;

public class PortalController : MonoBehaviour {

	public GameObject portal;
	bool initialized;

	public float finalPortalVerticalDistance;
	public float finalPortalDistance = 5f;
	public float portalSpawnDelay = 5f;

	void Start () {
		// initialized is set only by fetchPortal, so Start runs initPortal unless
		// OnReturnFromMinigame has already fetched the portal.
		if(!initialized) {
			initPortal();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void fetchPortal() {
		portal = GameObject.Find("Portal"); //I'm changing this to a find function rather than explicitly declaring it in the editor
		initialized = true;
	}

	void initPortal() {
		fetchPortal();
		if(portal != null) {
			portal.SendMessage("HidePortal");

		}
	}
	
	/// <summary>
	/// Spawns a clone of the HatSpawner's template at the portal and sets its facing. It then
	/// shrinks the clone from the portal point, plays the portal sound, closes the portal after 1 s
	/// and deactivates it 0.3 s later.
	/// </summary>
	IEnumerator WaitAndSpawn(Spawner.SpawnDirection dir) {
		yield return new WaitForSeconds(portalSpawnDelay);
		
		GameObject spawner = GameObject.Find("HatSpawner");
		Transform newBunny = Instantiate(spawner.GetComponent<Spawner>().objectTemplate, portal.transform.position, Quaternion.identity) as Transform;

		// LEFT makes the new bunny face left, which is the case when the portal sits to the right
		// of the hat.
		if (dir == Spawner.SpawnDirection.LEFT) {
			newBunny.GetComponentInChildren<Animator>().SetBool("IsFacingRight", false);
			newBunny.SendMessage("ChangeDirection", false);
		}
		else {
			newBunny.GetComponentInChildren<Animator>().SetBool("IsFacingRight", true);
			newBunny.SendMessage("ChangeDirection", true);
		}

		newBunny.SendMessage("ShrinkFromPoint", portal.transform.position);
		
		portal.SendMessage("PlaySound");
		yield return new WaitForSeconds(1f);
		
		portal.SendMessage("AnimateClose");
		
		yield return new WaitForSeconds(0.3f);
		
		portal.SetActive(false);
		
	}
	
	void OnReturnFromMinigame() {
		fetchPortal();

		portal.SendMessage("DeactivateTrigger");
		
		GameObject hat = GameObject.Find("HatGoal");
		
		Vector3 direction;
		float rotation;
		Spawner.SpawnDirection dir;
		// A hat left of the origin puts the portal to its right, unrotated. For example, with the
		// hat at x -3, finalPortalDistance 5 and finalPortalVerticalDistance 1, the portal lands
		// at x 2, one unit above the hat. Otherwise the portal is mirrored to the left and turned
		// 180 degrees about y.
		if (hat.transform.position.x < 0) {
			direction = Vector3.right * finalPortalDistance;
			rotation = 0;
			dir = Spawner.SpawnDirection.LEFT;
		}
		else {
			direction = -Vector3.right * finalPortalDistance;
			rotation = 180;
			dir = Spawner.SpawnDirection.RIGHT;
		}

		direction += Vector3.up * finalPortalVerticalDistance;

		portal.transform.position = hat.transform.position + direction;

		Vector3 portalRotation = portal.transform.localEulerAngles;
		portalRotation.y = rotation;
		portal.transform.localEulerAngles = portalRotation;
		
		// Started before ReverseIris is sent; the bunny appears only after portalSpawnDelay.
		StartCoroutine("WaitAndSpawn", dir);
		
		portal.SendMessage("ReverseIris");
	}
	
	void OnPickupSequenceCompleted() {
		if (portal != null) {
			portal.gameObject.GetComponent<Renderer>().enabled = true;
			portal.gameObject.GetComponent<Collider2D>().enabled = true;
		}
	}
}

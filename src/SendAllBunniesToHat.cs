/*
 * On a portal touch, tells every Player-tagged object except GameState's portalBunny to
 * ShrinkToPoint toward the spawner's position, skipping objects that have no such receiver.
 */
using UnityEngine;

public class SendAllBunniesToHat : MonoBehaviour {

	void OnTouchPortal(GameObject portal) {
		Transform myCurrentSpawn;
		myCurrentSpawn = Spawner.Instance.transform;
		
		
		GameObject[] tempBunnies;
		tempBunnies = GameObject.FindGameObjectsWithTag ("Player");

	    
		foreach (GameObject bunny in tempBunnies) {
			if (bunny == GameState.Instance.portalBunny)
				continue;
			bunny.SendMessage ("ShrinkToPoint", myCurrentSpawn.position, SendMessageOptions.DontRequireReceiver);
		}
	}
}

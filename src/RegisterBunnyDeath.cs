/*
 * On Die, removes one bunny, records the killer's name and shakes the main camera.
 */
using UnityEngine;

public class RegisterBunnyDeath : MonoBehaviour {
	void Die(GameObject killer) {
		Debug.Log("Kill rabit");
		GameState.Instance.LoseBunnies(1);
		GameState.Instance.RegisterBunnyKiller(killer.name);
		GameObject.Find("Main Camera").GetComponent<CameraShake>().Shake ();
	}
}

using UnityEngine;

/// <summary>
/// Caged animals (tagged "AnimalsCaged", which GameState counts at Start). Picking up the key
/// shakes the cage; after that the first bunny to reach it frees them: GameState counts them
/// through CaughtAnimals, a tutorial hears OnAnimalsRescued, and the cage goes, as GameState's
/// restore removes a freed one.
/// </summary>
public class CagedAnimals : MonoBehaviour {

	private bool freed;

	public void AnimalCageShake() {
		GetComponent<Animation>().Play("anim_AnimalCageShake");
	}

	void OnTriggerEnter2D(Collider2D other) {
		// freed keeps a second bunny arriving before the cage is gone from counting twice.
		if (freed || other.tag != "Player" || !GameState.Instance.gotKey) return;

		freed = true;
		GameState.Instance.SendMessage("CaughtAnimals");
		GameState.Instance.SendMessage("OnAnimalsRescued", SendMessageOptions.DontRequireReceiver);
		SocialAchievementSystem socialAchievement = FindObjectOfType(typeof(SocialAchievementSystem)) as SocialAchievementSystem;
		socialAchievement.SendMessage("UnlockSaveAnimalsAchievement");
		Destroy(gameObject);
	}
}

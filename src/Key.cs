using UnityEngine;

public class Key : MonoBehaviour {
	
	
	public ActionTutorial actionTutorial;
	
	private bool isWarningSpawned = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnPickedUp(GameObject other){
		if(other.tag == "Player"){
			GameState.Instance.gotKey = true;

			CagedAnimals cageAnimals = FindObjectOfType(typeof(CagedAnimals)) as CagedAnimals;
			// Throws if the scene has no CagedAnimals.
			cageAnimals.AnimalCageShake();
			
			Debug.Log("To The Rescue, Here I Come!");
			//send achievement
			SocialAchievementSystem socialAchievement = FindObjectOfType(typeof(SocialAchievementSystem)) as SocialAchievementSystem;
			
			socialAchievement.SendMessage("UpdateKeybladeMasterAchievement");

			// Blocks a second tutorial popup until the first is closed.
			if(isWarningSpawned == false)
			{
				isWarningSpawned = true;
				
				if(actionTutorial != null)
				{
					actionTutorial.OnSetActive();
					// Removed first, so the callback is listed once however often the tutorial opens.
					actionTutorial.CallbackEvent.RemoveListener(OnTutorialClosed);
					actionTutorial.CallbackEvent.AddListener(OnTutorialClosed);		
				}
			}
		}
	}
	
	public void OnTutorialClosed()
	{
		isWarningSpawned = false;
	}
}

using UnityEngine;

public class HatCageKey : MonoBehaviour 
{
	public SpriteRenderer mySprite;
	public bool isKeyOn;

	// Use this for initialization
	void Start () 
	{
		// The key starts hidden and cannot be touched until KeyOn is called (a key shown before its
		// Start, by GameState's restore, stays).
		if(!isKeyOn) KeyOff();
	}
	
	void KeyOn()
	{
		isKeyOn = true;
		BoxCollider2D key  = GetComponent<BoxCollider2D>();
		key.enabled = true ;
		mySprite.enabled = true;
		GetComponent<Animation>().Play("anim_HatCageKeyIntro");
	}	
	
	void KeyOff()
	{
		isKeyOn = false;
		BoxCollider2D key  = GetComponent<BoxCollider2D>();
		key.enabled = false ;
		mySprite.enabled = false;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Player")
		{
			KeyOff();
			// This expects an object named "HatCage" with a HatGoalCage in the scene; Find returns
			// null otherwise.
			GameObject cageObj = GameObject.Find("HatCage");
			HatGoalCage cage = cageObj.GetComponent<HatGoalCage>();
			cage.SendMessage("UnlockCage");
		}
	}
	
}

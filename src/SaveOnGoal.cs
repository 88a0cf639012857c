using UnityEngine;

/// <summary>
/// Handles a bunny reaching the goal hat: counts it as saved and, outside platformer mode, shrinks
/// it away.
/// </summary>
public class SaveOnGoal : MonoBehaviour {

	public CircleCollider2D myCollider;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTouchGoal(Goal g) {
		GameState.Instance.SaveBunnies(1);
		Spawner mySpawner = FindObjectOfType (typeof(Spawner)) as Spawner;
		// Counted on every touch. Disabling the collider below keeps a bunny from being counted
		// twice, but only outside platformer mode.
		mySpawner.BunnyGone ();
		if(!GameState.Instance.isPlatformer){
			GetComponent<ScaleRepeate>().playAnimationDown();
			
			/// Set the VELOCITY and the GRAVITY of the BUNNY so they DISAPEAR from the level and KEEP THE PHYSICS
			GetComponent<Rigidbody2D>().gravityScale = 0;
			GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
			
			myCollider.enabled = false;
	    	// Destruction waits for the scale-down time so the animation can finish.
	    	Invoke("DestoryMe", GetComponent<ScaleRepeate>().timeToScale);
		}
	}
	
	void DestoryMe(){
		Destroy(gameObject);
	}
}

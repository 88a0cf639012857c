using UnityEngine;

/// <summary>
/// Plays the game panel's intro animation and, on levels without pickups, hides the pickup UI.
/// </summary>
public class LevelIntro : MonoBehaviour {

	//this will simply play the intro anim for corresponding UI panels

	public GameObject myUIPanel; 
	public GameObject myWinScreenPUPanel;
	public bool isNoPickUpUI;
	public bool isPickUpUIIntro;
	public PlayOrderTutAnim levelThreeScript; //To plays the animation in our orders list script
	public bool isLevelThree; //If this level is level 3. Play the animator tutorial.

	// Use this for initialization
	void Start () {
		myUIPanel = GameObject.Find ("Panel_Game");
		myWinScreenPUPanel = GameObject.Find ("PUChain");
		// Only one intro runs: the normal one when neither flag is set, the faster pickup one when
		// isPickUpUIIntro is set.
		if (!isNoPickUpUI && !isPickUpUIIntro) {
			myUIPanel.GetComponent<Animation>().Play ("anim_UILevelIntro");
		}

		//if pickups are disabled! For Level 1 and 2
		if (isNoPickUpUI) {
			// Moves the panel 300 units up instead of disabling it, so it stays active but out of
			// sight.
			myUIPanel.transform.position = new Vector3 (myUIPanel.transform.position.x, myUIPanel.transform.position.y + 300f, myUIPanel.transform.position.z); //hides the PU panel a bit higher
			myWinScreenPUPanel.SetActive (false);
		}

		//for pickups offer page! Which is usually levels 8,16,24..etc
		if (isPickUpUIIntro) {
			myUIPanel.GetComponent<Animation>().Play ("anim_PickUpsUIIntro"); //a bit faster anim then the regular one
		}
	}
	
	/// <summary>
	/// Needs levelThreeScript assigned, because shouldPlay is read before isLevelThree is checked.
	/// </summary>
	public void PlayLevelThreeAnim(){
		if (levelThreeScript.shouldPlay && isLevelThree) {
			levelThreeScript.PlayAnimation();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

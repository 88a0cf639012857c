using UnityEngine;

/// <summary>
/// Represents the content of one hat
/// </summary>
public class Target_WAM : MonoBehaviour {

	public GameManager_WAM myGameManager;
	public Hat_WAM myHat;
	public bool isBunny = false;							//the item shown is a bunny
	public bool isCroc = false;								//the item is a croc
	public bool isCrocBomb = false;							//the item is a wrong croc with a missle
	public bool isActive = false;
	public UIManager_PauseMenu myUIManagerPauseMenu;
	

	private Animation anim;									//animation

	private BoxCollider2D col;							//collider

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		col = GetComponent<BoxCollider2D> ();
		myUIManagerPauseMenu = FindObjectOfType(typeof(UIManager_PauseMenu)) as UIManager_PauseMenu;
		isActive = false;
		myGameManager = FindObjectOfType(typeof(GameManager_WAM)) as GameManager_WAM;
		anim = GetComponent<Animation> (); //gets the animation of this target
	}



	Touch tempTouch;
	bool touched = false;

	/// <summary>
	/// Handles click and touch for this target
	/// </summary>
	void Update()
	{
		for(int i=0; i< Input.touchCount; i++)
		{
			tempTouch = Input.GetTouch (i);
			if (tempTouch.phase == TouchPhase.Began && col.enabled) 
			{
				// Fingers that FingerTouch marks as locked are ignored.
				if (!FingerTouch.locked.ContainsKey (tempTouch.fingerId) || !FingerTouch.locked [tempTouch.fingerId]) 
				{
					if (col.OverlapPoint (Camera.main.ScreenToWorldPoint (tempTouch.position))) 
					{

						// Stops a touch from firing a second time when OnMouseDown already handled
						// the same press this frame.
						if (!clickedThisFrame) 
						{
							ActivateTarget();
						}
						// touched is never cleared, so after the first touch hit this target
						// ignores OnMouseDown.
						touched = true;
					}
				}
			}
		}
		// Reset after the touch pass, so only clicks from this frame are blocked.
		clickedThisFrame = false;

	}

	/// <summary>
	/// Detect when this peice was selected and by whom
	/// </summary>
	void ActivateTarget()
	{
		// Taps count only on a raised target, with the game running and not paused.
		if (!isActive || myUIManagerPauseMenu.isGamePaused || !myGameManager.isGameActive) //checks if the baby content should mess up the game
			return;  //dont activate the target hat contents

		anim.Play("Anim_TargetDown_01");
		// Cleared at once so a second tap on the same raised target scores nothing.
		isActive = false;
		
		if (isBunny) 
		{
			myGameManager.LoseBunny(false);
			myHat.redCross.SetActive(true);
            myGameManager.LoseTime();
		}

		// The flags are checked separately, so a target with more than one flag set triggers each
		// of them.
		if (isCrocBomb)
		{
			myGameManager.LoseBunny(true);
			myHat.redCross.SetActive(true);
            myGameManager.LoseTime();
		}

		if (isCroc) 
		{
			myGameManager.WinBunny ();
			myHat.greenCross.SetActive (true);
            myGameManager.WinTime();
		}
	}
		

	bool clickedThisFrame = false;
	void OnMouseDown()
	{
		if (!touched) 
		{
			ActivateTarget ();
			clickedThisFrame = true;
		}
	}
}

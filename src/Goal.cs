/*
 * Reacts when a Player-tagged object enters the goal's trigger: it plays the save sound, goal
 * animation and particles, then branches on the number shown in neededBunnies. "1" counts as the
 * final bunny: the win effect plays and the side sign slides off. A larger number with a failed
 * sequence does the same and opens the failed-sequence popup 7 seconds later. A larger number
 * otherwise slides the sign in and, once until the tutorial is closed, shows the tutorial. The
 * player then gets OnTouchGoal. The TestTween inspector flag drives the sign in and out for
 * testing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

[RequireComponent(typeof(Collider2D))] 

public class Goal : MonoBehaviour 
{
	public AudioClip savedBunny;
	Animator animGoal;
	public GameObject particleEffect;
	public GameObject winParticleEffect;
	
	public TextMesh neededBunnies;
	public Transform rainBow;

	public GameObject bunnySignRight;
	public GameObject bunnySignLeft;
	
	public bool TestTween;
	bool toggle;

	GameObject bunnySignUsed;

	public LeanTweenType easeType = LeanTweenType.easeInOutBack;

	public ActionTutorial actionTutorial;
	public ActionTutorial actionTutorialForFailedSequence;
	bool isWarningSpawned;
	public bool sequenceHasFailed;
	void Start()
	{
		bunnySignUsed = bunnySignRight;
		Vector3 goalEulerAngles = gameObject.GetComponent<Transform>().localRotation.eulerAngles;

		// A goal turned more than 30 degrees about y faces the other way, so the left sign is used
		// instead of the right.
		if(goalEulerAngles.y>30f)
		{
			bunnySignUsed = bunnySignLeft;
		}

		animGoal = GetComponentInChildren<Animator>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
		{
			StartCoroutine(UIPopText ());
			GetComponent<AudioSource>().clip = savedBunny;
			GetComponent<AudioSource>().Play();
			animGoal.SetTrigger("TriggerGoal");
			particleEffect.SetActive (false);
			// Turning the effect off and on again restarts it even if it is still playing from a
			// previous bunny.
			particleEffect.SetActive (true);

			// The label is read before OnTouchGoal is sent to the player, so it holds the count as
			// it stood when this bunny arrived.
			if(neededBunnies.text.Equals("1"))
			{
				if(actionTutorial!= null)
				{
					actionTutorial.FadeOut();
				}
				winParticleEffect.SetActive (true);

				if(bunnySignUsed.activeSelf)
					LeanTween.moveLocalX(bunnySignUsed, -3, 1f).setOnComplete(disableSignBoard);
			}else if(int.Parse(neededBunnies.text) >1 && sequenceHasFailed)
			{
				winParticleEffect.SetActive (true);

				if(bunnySignUsed.activeSelf)
					LeanTween.moveLocalX(bunnySignUsed, -3, 1f).setOnComplete(disableSignBoard);		
				// The 7 second delay leaves time for the win effect and the sign slide before the
				// popup opens.
				Invoke("ShowFailedPopup",7f);
			}else if(int.Parse(neededBunnies.text) >1 && !sequenceHasFailed)
			{
				ShowBunnySignBoard();
			}
			other.gameObject.SendMessage("OnTouchGoal", this, SendMessageOptions.DontRequireReceiver);
		}
	}
	public void setSequenceHasFailed()
	{
		sequenceHasFailed = true;
	}
	void ShowFailedPopup()
	{
		if(actionTutorialForFailedSequence != null)
		{
			actionTutorialForFailedSequence.OnSetActive();
			actionTutorialForFailedSequence.CallbackEvent.AddListener(OnTutorialClosed);
		}
	}

	void ShowBunnySignBoard()
	{

		bunnySignUsed.SetActive(true);
		// The sign slides to local x 0 over 1 second after a random 3 to 6 second delay, then
		// setSignBoardBack slides it back to x -3 after a further 4 to 8 seconds and deactivates
		// it.
		LeanTween.moveLocalX(bunnySignUsed, 0f, 1f).setOnComplete(setSignBoardBack).setDelay(Random.Range(3f, 6f));
		// isWarningSpawned stays true until OnTutorialClosed runs, so later bunnies slide the sign
		// but do not queue another tutorial.
		if(!isWarningSpawned)
		{
			Debug.Log("Cool Down Dude");

			isWarningSpawned = true;
			Invoke("ShowTutorial",4f);

		}
	}

	void ShowTutorial()
	{
		if(actionTutorial != null)
		{
			actionTutorial.OnSetActive();
			actionTutorial.CallbackEvent.AddListener(OnTutorialClosed);
		}
	}

	void setSignBoardBack()
	{
		LeanTween.moveLocalX(bunnySignUsed, -3, 1f).setOnComplete(disableSignBoard).setDelay(Random.Range(4f, 8f));
	}

	void disableSignBoard()
	{
		bunnySignUsed.SetActive(false);
	}

	IEnumerator UIPopText ()
	{
			yield return new WaitForSeconds(0.5f);
			
	}
	public void OnTutorialClosed()
	{
		isWarningSpawned = false;
	}

	void Update()
	{
		// These two checks act only when TestTween changes: turning it on slides the sign in once,
		// and turning it off slides it back once.
		if(!toggle && TestTween)
		{
			ShowBunnySignBoard();
			toggle = true;
		}
		if(toggle && !TestTween)
		{
			setSignBoardBack();
			toggle = false;
		}
	}
}

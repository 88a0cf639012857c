/*
 * Swaps the magic hat object for the spawn hat, and at animation end hides its own object and,
 * delayInDecreasing seconds later, starts BunnyBankIntro's tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationEvent : MonoBehaviour {

	public GameObject MagicBunnyHath;
	public GameObject spawnBunnyHat;
	public BunnyBankIntro introScript;
	public float delayInDecreasing=2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void DoSwitching()
	{
		MagicBunnyHath.SetActive(false);
		spawnBunnyHat.SetActive(true);

	}

	public void AnimationOver()
	{

		gameObject.SetActive(false);
		// Invoke finds the method by its string name, so renaming decreaseMainPanel breaks this
		// call without a compile error.
		Invoke("decreaseMainPanel",delayInDecreasing);

	}

	void decreaseMainPanel()
	{
		introScript.StartDecreasing();
	}




}

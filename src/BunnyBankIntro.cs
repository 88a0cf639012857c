/*
 * StartDecreasing, called by AnimationEvent, starts the handler's tween. TweensDone then shows the
 * finger tutorial and grows the spawn hat counter, but only when spawnHatAnimator is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class BunnyBankIntro : MonoBehaviour {


	public AnimationStart spawnHatAnimator;
	public GameObject fingerTutorial;
	public Text BunnyBankText;
	public Text BunnyBankTextSpawnHat;
	public AnimationHandler animHandler;
	public GameObject SpawnHatCount;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartDecreasing()
	{
		animHandler.StartTween();
	}

	public void TweensDone()
	{
		if(spawnHatAnimator != null)
		{
			fingerTutorial.SetActive(true);
			// easeSpring overshoots before settling at scale (1,1,1) after one second.
			LeanTween.scale(SpawnHatCount, new Vector3(1, 1, 1),1).setEase(LeanTweenType.easeSpring);
		}
	}
}

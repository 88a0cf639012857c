/*
 * Counts a label up to the current lives count, one step every delayInUpdate seconds with a sound
 * playing. When done it sends startDisappear to its own object. After a rewarded ad, it starts
 * from the count minus the last reward, shows "+reward" and counts more slowly after a 1.5 s
 * pause.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NumberIncrement : MonoBehaviour {

	public Text _text;
	string value;
	int counter;
	public AudioSource sound;
	public Text _IncrementReward;
	public float delayInUpdate=0.05f;

	// Use this for initialization
	void Start () {
		value = _text.text;
		_text.text = string.Empty;
		if(AdsManager.instance.isPlayed)
		{
			AdsManager.instance.isPlayed=false;
			// Example: with 8 lives after a reward of 3, the label starts at 5 and the routine
			// counts 5, 6, 7, 8.
			counter = BunnyBank.GetBunnyCount() - BunnyBank.REWARD_BUNNY_COUNT_TOTAL;
			_text.text=counter.ToString();
			_IncrementReward.text = "+" + BunnyBank.REWARD_BUNNY_COUNT_TOTAL.ToString();
			_IncrementReward.gameObject.SetActive(true);
			delayInUpdate=0.1f;
			Invoke("delayedRoutine",1.5f);
		}
		else
		StartCoroutine(TextRoutine());	
	}
	
	void delayedRoutine()
	{
		StartCoroutine(TextRoutine());	
	}

	IEnumerator TextRoutine()
	{
		sound.Play();
		// Because the value is shown before it is incremented and the loop test is <=, the last
		// value shown equals the lives count. On the non-ad path counter starts at 0, so the first
		// value shown is "0".
		while(counter <= BunnyBank.GetBunnyCount())
		{
			yield return new WaitForSeconds(delayInUpdate);
			_text.text = (counter ++).ToString();
		}
		sound.Stop();
		gameObject.SendMessage("startDisappear", SendMessageOptions.DontRequireReceiver);
	}

	// Update is called once per frame
	void Update () {
	
	}
}

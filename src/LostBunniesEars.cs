/*
 * Each BunnyLost call shows and animates the next ear in order, and calls after every ear is shown
 * do nothing.
 */
using UnityEngine;

public class LostBunniesEars : MonoBehaviour {

	public GameObject[] bunnyEars;
	public int lostBunnyCount;

	void BunnyLost () {
		if(lostBunnyCount != bunnyEars.Length)
		{
			bunnyEars[lostBunnyCount].SetActive(true);
			bunnyEars[lostBunnyCount].GetComponent<Animation>().Play("anim_BunnyEarShow");
			lostBunnyCount++;
		}
	}
}

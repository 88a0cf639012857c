/*
 * Plays the hedgehog's banana clip on its AudioSource when the OnSeeingBanana message arrives.
 */
using UnityEngine;

public class HedgehogBananaDetect : MonoBehaviour 
{
	public AudioClip myHedgehogBananaSound;

	void OnSeeingBanana()
	{
		GetComponent<AudioSource>().clip = myHedgehogBananaSound;
		GetComponent<AudioSource>().Play();
	}
}

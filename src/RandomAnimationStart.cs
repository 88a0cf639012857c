/*
 * Plays the named clip from a random point within its length, so copies of the object start out of
 * step.
 */
using UnityEngine;

public class RandomAnimationStart : MonoBehaviour {

	public string myAnimationName;

	// Use this for initialization
	void Start () 
	{
		GetComponent<Animation>()[myAnimationName].time = Random.Range(0, GetComponent<Animation>()[myAnimationName].length);
		GetComponent<Animation>().Play(myAnimationName);
	}
}

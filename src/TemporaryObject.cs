/*
 * Sends Die to this object timeToLive seconds after it starts; with default SendMessage options,
 * some component here must have a Die method.
 */
using UnityEngine;
using System.Collections;

public class TemporaryObject : MonoBehaviour 
{
	public float timeToLive = 5.0f;
	public GameObject timeDial;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(WaitAndDie(timeToLive));
	}

	private IEnumerator WaitAndDie (float time)
	{
		yield return new WaitForSeconds(time);
		SendMessage("Die");
	}
}

using UnityEngine;
using System.Collections;


/// <summary>
/// CONTROL RING MASTER WIP ANIMATION
/// </summary>
public class RingManster_WB : MonoBehaviour 
{
	//gameobjects with sprites and the 3-frame-animation from the ring master 
	public GameObject ringMasterWip; //ringmaster wip animation
	public GameObject ringMasterBetween; //ringmaster between animation
	public GameObject ringMasterIdle; //ringmaster idle animation

	// Use this for initialization
	void Start () 
	{
		
	}

	public void StartRingMasterWip()
	{
		StartCoroutine(RingMasterWip());
	}

    /// <summary>
    /// ONCE YOU TAP, CONTROL THE WIP ANIMATION
    /// </summary>
    /// <returns>The ring master wip.</returns>
    IEnumerator RingMasterWip()
	{
		// isWhip is only set true here. The Animator must return to idle by itself.
		GetComponent<Animator> ().SetBool ("isWhip", true);

		// Plays whatever clip is assigned to this AudioSource.
		GetComponent<AudioSource> ().Play (); //audio for first frame
		yield return null;
	}
}

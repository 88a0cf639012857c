using UnityEngine;
using System.Collections;

/// <summary>
/// CONTROL THE ANIMATION OF THE BUNNY
/// </summary>
public class Bunny_WB : MonoBehaviour {

	public GameObject bunnyLanding; //bunny landing animation
	public GameObject bunnyLanding01; //bunny landing animation
	public GameObject bunnyHop; //bunny hopping animation
	public GameObject bunnyBetween; //bunny in the air animation
	public GameObject bunnyBetween01; //bunny in the air animation
	public GameObject bunnyIdle; //bunny idle animation	
	public Animator MG5Bunny;

	// Use this for initialization
	void Start () {
	
	}
		

	public void StartBunnyHop()
    {
        StartCoroutine(BunnyHop());
    }

    /// <summary>
    /// CONTROL BUNNY ANIMATION
    /// </summary>
    /// <returns>The bunny idle.</returns>
    IEnumerator BunnyHop()
    {    
		// isHop is only ever set to true here. Clearing it is left to the Animator.
		MG5Bunny.SetBool ("isHop", true);
		yield return null;
    }
}

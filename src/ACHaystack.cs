/*
 * Plays the attached AudioSource each time a collider tagged Player enters this object's 2D
 * trigger.
 */
using UnityEngine;
using System.Collections;

public class ACHaystack : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            StartCoroutine(ACHay());
            
        }
    }

    IEnumerator ACHay()
    {
        GetComponent<AudioSource>().Play();
        // The wait comes after Play, so it does not delay the sound; the coroutine simply ends 0.2
        // seconds later.
        yield return new WaitForSeconds(0.2f);
    }
}

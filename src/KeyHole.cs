/*
 * Reports a single key attempt to GameManager_OD: touching a KeyHole-tagged trigger scores a
 * round, and touching a Nothing-tagged one costs a key.
 */
using UnityEngine;

///////////////////////////////////////////
/* Mini Game - Key To The Tower Keyhole      */
///////////////////////////////////////////
public class KeyHole : MonoBehaviour 
{
	public GameManager_OD myGameManager;
	/// <summary>
	/// Once set, every later trigger is ignored; this class never resets it.
	/// </summary>
	public bool collided;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (collided == true) {
			return;
		}
		if (other.CompareTag("KeyHole"))
		{
			collided = true;
			Debug.Log("MAKE STUFF");
			myGameManager.currentRound += 1;
			
			myGameManager.GetComponent<AudioSource>().clip = myGameManager.keyUnlock;
			
			myGameManager.GetComponent<AudioSource>().Play();
			
			myGameManager.NextLevel();
		}
		
		if (other.CompareTag("Nothing"))
		{
			collided = true;
			Debug.Log("LOSE STUFF");
			myGameManager.WrongKey();
		}
	}
}

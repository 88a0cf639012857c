/*
 * Enables the assigned collider when one is set, then always sends SocialLogIn to the GameIntro.
 */
using UnityEngine;

public class EnableCollision : MonoBehaviour 
{
	
	public BoxCollider2D myCollider;

	public GameIntro myGameIntro;

	public void EnableCollider()
	{
		if ( myCollider != null )
		{
		myCollider.enabled = true;
		}

		myGameIntro.SendMessage("SocialLogIn");
	}
	
}

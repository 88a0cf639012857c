/*
 * Animates a walker into and out of a point. Entering an object named Portal, or receiving
 * OnEnterPortal, stops the walker's movement and physics and runs ShrinkToPoint, which shrinks and
 * spins it toward the portal and then hides its sprite. ShrinkFromPoint does the reverse: it grows
 * the walker from the point back to its own position and scale, and only then restores movement,
 * physics and collisions.
 */
using UnityEngine;
using System.Collections;

public class ShrinkToPortal : MonoBehaviour {
	
	private float animationTime = 0.3f;

	private float rotationSpeed = 120.0f;
	
	private float comingOutAnimationTime = 1.0f;
	
	IEnumerator ShrinkFromPoint(Vector3 point)
	{
		GetComponent<PlatformerBunnyMovement>().enabled = false;
		
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().isKinematic = true;
		GetComponent<Collider2D>().enabled = false;
		
        
        Vector3 finalScale = transform.localScale;
        Vector3 deltaScale = finalScale / comingOutAnimationTime;

        Vector3 finalPosition = transform.position;
        Vector3 deltaPosition = (finalPosition - point) / comingOutAnimationTime;
        
        float totalTime = 0;

        transform.localScale = Vector3.zero;
        transform.position = point;

		// Steps are fixed per second. A scale of 2 grows by 2 per second over 1 s, and the loop
		// ends on the first frame past 1 s; after that only the scale is set exactly.
		while (totalTime < comingOutAnimationTime)
		{
			
			transform.localScale += deltaScale * Time.deltaTime;
            transform.position += deltaPosition * Time.deltaTime;

            totalTime += Time.deltaTime;
		
            yield return null;
		}
		
        transform.localScale = finalScale;
		
		GetComponent<PlatformerBunnyMovement>().enabled = true;
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Collider2D>().enabled = true;
	}
	
	IEnumerator ShrinkToPoint(Vector3 point)
    {
    	GetComponent<Collider2D>().enabled = false;
		
		Vector3 deltaScale = transform.localScale / animationTime;
		Vector3 deltaPosition = (point - transform.position) / animationTime;
		float totalTime = 0;
        // At 120 degrees per second over 0.3 s, the walker turns about 36 degrees while it
        // shrinks.
        while (totalTime < animationTime)
        {
			transform.localScale -= deltaScale * Time.deltaTime;
			transform.position += deltaPosition * Time.deltaTime;
			

			totalTime += Time.deltaTime;

			transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));

			yield return null;
        }
		GetComponentInChildren<SpriteRenderer>().enabled = false;
    }

	
	
	void OnEnterPortal(GameObject portal)
	{
		GetComponent<PlatformerBunnyMovement>().enabled = false;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().isKinematic = true;

		StartCoroutine("ShrinkToPoint", portal.transform.position);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// The name must be exactly Portal. SendMessage reaches every script on this object that
		// handles OnEnterPortal.
		if (other.name == "Portal")
			SendMessage("OnEnterPortal", other.gameObject);
	}
}

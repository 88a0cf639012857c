/*
 * Moves an orthographic camera onto the bunny and shrinks its view, then back, on the
 * ZoomInToBunny and ZoomOutOfBunny messages. Zooming in records the camera's start position and
 * size, and zooming out reuses them as its destination, so a zoom-in has to come first.
 */
using UnityEngine;
using System.Collections;

public class CameraZoomingSystem : MonoBehaviour
{
	/// <summary>
	/// Progress per second for both moves; the blend reaches its end after 1 / lerpSpeed seconds,
	/// so 2 gives half a second.
	/// </summary>
	public float lerpSpeed;
	
	private Vector3 myOriginalPostition;
	private Vector3 myBunnyPostition;
	
	private float myOriginalZoomAmount;
	public float zoomAmount;
	
	void ZoomInToBunny()
	{
		Debug.Log("Zoom In to Bunny");
		
		BunnyAnimatePickup myBunny = FindObjectOfType(typeof(BunnyAnimatePickup)) as BunnyAnimatePickup;
		
		myBunnyPostition = myBunny.transform.position;

		// Kept so both moves hold the camera's own z depth and so the zoom-out knows where to
		// return.
		myOriginalPostition = this.transform.position;
		
		myOriginalZoomAmount = this.GetComponent<Camera>().orthographicSize;
		
		StartCoroutine( MoveFunction() ); 
	}
	
	IEnumerator MoveFunction()
	{
		float timeSinceStarted = 0f;
		
		while (true)
	    {
	        timeSinceStarted += Time.deltaTime*lerpSpeed;
			
	        // Vector3.Lerp and Mathf.Lerp clamp t to 1, so once t passes 1 the result is exactly
	        // the target and the equality check below ends the loop.
	        transform.position = Vector3.Lerp(myOriginalPostition, new Vector3(myBunnyPostition.x, myBunnyPostition.y, myOriginalPostition.z), timeSinceStarted);
			
			GetComponent<Camera>().orthographicSize = Mathf.Lerp(myOriginalZoomAmount, zoomAmount, timeSinceStarted);
			
	        // If the object has arrived, stop the coroutine
	        if (transform.position == new Vector3(myBunnyPostition.x, myBunnyPostition.y, myOriginalPostition.z))
	        {
	            yield break;
	        }
	 
	        // Otherwise, continue next frame
	        yield return null;
	    }
	}
	
	void ZoomOutOfBunny()
	{
		Debug.Log("ZoomOutOfTheBunny");
		
		StartCoroutine( MoveFunctionBack() ); 
	}
	
	IEnumerator MoveFunctionBack()
	{
		float timeSinceStarted = 0f;
		
		while (true)
	    {
	        timeSinceStarted += Time.deltaTime*lerpSpeed;
			
	        transform.position = Vector3.Lerp(new Vector3(myBunnyPostition.x, myBunnyPostition.y, myOriginalPostition.z), myOriginalPostition, timeSinceStarted);
			
			GetComponent<Camera>().orthographicSize = Mathf.Lerp(zoomAmount, myOriginalZoomAmount, timeSinceStarted);
			
	        // If the object has arrived, stop the coroutine
	        if (transform.position == myOriginalPostition)
	        {
	            yield break;
	        }
	 
	        // Otherwise, continue next frame
	        yield return null;
	    }
	}
}
